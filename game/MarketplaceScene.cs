// The Marketplace scene (build index 3).
using UnityEngine;
using static Build;

public static class MarketplaceScene
{
    public static void Build()
    {
    }
}
