using UnityEngine;

/// <summary>
/// Keeps the last woken T in instance; whoever destroys it clears instance.
/// </summary>
public class BaseISingleton<T> : MonoBehaviour where T : BaseISingleton<T>
{
    public static T instance;

    void Awake()
    {
        instance = (T)this;
    }
}
