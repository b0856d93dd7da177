using UnityEngine;

public class ContainerItem : MonoBehaviour
{

    public ContainerType ContainerType;					//holds the container type i.e. the container colour and score
    public int Hardness;								//holds the hardness, how many times ball must hit container to break it
    public Color Color;									//holds the container colour

    public Vector3 Position;							//stores the initial position of the container

    /// <summary>
    /// Records the editor-placed position before registering with NeonJumpController, so each
    /// container registers once on wake.
    /// </summary>
    void Awake()
    {
        // store the position set in the editor 
        Position = transform.position;

        NeonJumpController.RegisterItem(this);
    }
}
