/*
 * Keeps the yams that harvested plants burst into and counts the yams caught in Ananse's basket.
 */
using System.Collections.Generic;
using UnityEngine;

public class YamSpawner : MonoBehaviour
{
    private List<YamSplatter> yams = new List<YamSplatter>();
    private int dunkCount;

    public int DunkCount
    {
        get { return dunkCount; }
    }

    void Awake()
    {
        Singleton<Manager>.Instance.spawner = this;
    }

    public void AddYam(YamSplatter yam)
    {
        yams.Add(yam);
        yam.transform.parent = transform; // kept here, out of the plant that is destroyed
    }

    // A yam landed in Ananse's basket
    public void AddDunk()
    {
        dunkCount++;
    }
}
