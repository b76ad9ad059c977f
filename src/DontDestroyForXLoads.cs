/*
 * Keeps this object across scene loads, counting each load and destroying it when the count
 * reaches target.
 */
using UnityEngine;

public class DontDestroyForXLoads : MonoBehaviour
{
    public int target;
    public int count;
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    private void OnLevelWasLoaded()
    {
        count++;
        if (count == target) Destroy(gameObject);
    }
}
