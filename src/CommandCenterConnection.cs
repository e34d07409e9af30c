using UnityEngine;

/// <summary>
/// The component that runs the status check and the upload coroutines on the connection object.
/// Unity adds only classes derived from MonoBehaviour, not MonoBehaviour itself.
/// </summary>
public class CommandCenterConnection : MonoBehaviour
{
}
