using UnityEngine;

/// <summary>
/// Sits on the hook's EdgeCollider2D; PlayerController enables it while the hook is out and
/// disables it when the hook is put away.
/// </summary>
public class tail_Test : MonoBehaviour
{
}
