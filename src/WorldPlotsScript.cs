/*
 * Logs a message when Unity reports this object becoming visible or invisible to cameras.
 */
using UnityEngine;


/// <summary>
/// 地块可见性
/// </summary>
public class WorldPlotsScript : MonoBehaviour
{

    void Start()
    {
    }
    void OnBecameVisible()
    {
        Debug.Log("可见");
    }
    private void OnBecameInvisible()
    {
        Debug.Log("不可见");
    }

}
