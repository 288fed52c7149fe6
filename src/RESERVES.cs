/*
 * An empty MonoBehaviour: Start, Update and Main all do nothing.
 */
using System;

[System.Serializable]
public class RESERVES : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
