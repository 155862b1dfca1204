using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Downloads the update; UpdateTestingUI asks the player through it and shows its progress.
    /// Sizes are in bytes.
    /// </summary>
    public class AssetBundleUpdate : MonoBehaviour
    {
        public bool downloadNetworkYes;
        public long newDownloadFromNetworkSize;
        public UpdateTestingUI testingUI;
        public bool isInNetDoloading;
        public float netProgress;
        public long currentNetDownloadSize;
        public long totalNetDownloadSize;
    }
}
