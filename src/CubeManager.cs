/*
 * Spawns copies of a cube prefab at this object's position and collects scene cubes, spheres and
 * capsules into arrays by tag. FindCubes refreshes only the categories named in tagsOfProps.
 */
using UnityEngine;

public class CubeManager : MonoBehaviour
{
    public GameObject cubePrefab;
    public GameObject[] cubes;
    public GameObject[] capsuleList;
    public GameObject[] sphereList;
    
    public string [] tagsOfProps;
    
    public void MakeCube()
    {
        // The copy gets no rotation and no parent, and the returned reference is not kept.
        GameObject cube = Instantiate(cubePrefab,transform.position,Quaternion.identity);
    }
    
    public void FindCubes()
    {
        for (int i = 0; i < tagsOfProps.Length; i++)
        {
            if (tagsOfProps[i] == "cube")
                cubes = GameObject.FindGameObjectsWithTag(tagsOfProps[i]);
            if (tagsOfProps[i] == "sphere")
                sphereList = GameObject.FindGameObjectsWithTag(tagsOfProps[i]);
            if (tagsOfProps[i] == "capsule")
                capsuleList = GameObject.FindGameObjectsWithTag(tagsOfProps[i]);
        }   
    }
}
