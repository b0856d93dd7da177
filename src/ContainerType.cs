/// <summary>
/// The container colours.
/// </summary>
public enum ContainerType { Blue, Red }
