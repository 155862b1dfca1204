/*
 * Shows an update prompt for an AssetBundleUpdate owner, records whether the download should go
 * ahead, and then mirrors the owner's download progress. CreateUI returns the existing instance or
 * instantiates the prefab from Resources. The caller then runs WaitClick as a coroutine. WaitClick
 * sets owner.downloadNetworkYes, either from a button click or automatically. It then either
 * starts WaitDownload or destroys the UI and clears both the singleton and the owner's reference
 * to it. ClickYes and ClickCancel write the decision and end WaitClick's polling loop.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace AssetBundles
{
    public class UpdateTestingUI : BaseISingleton<UpdateTestingUI>
    {
        public AssetBundleUpdate owner;
        /// <summary>
        /// Set by either button. WaitClick polls it once per frame while the prompt is shown.
        /// </summary>
        private bool isClick;
        public Text downloadTipInfo;
        public Text downloadInfo;
        public Slider downloadProgress;
        public GameObject tip1;
        public GameObject tip2;
        public GameObject tip2_info;

        // Use this for initialization
        void Start()
        {
            tip2_info.GetComponent<Text>().text = "建議在WIFI環境下進行";
        }

        public void ClickYes()
        {
            owner.downloadNetworkYes = true;
            isClick = true;
        }

        public void ClickCancel()
        {
            owner.downloadNetworkYes = false;
            isClick = true;
        }

        public IEnumerator WaitClick(AssetBundleUpdate owner)
        {
            this.owner = owner;
            if (!gameObject.activeInHierarchy)
                gameObject.SetActive(true);
            //显示提示框
            //等待回应是否继续下载
            Debug.Log("WaitClick:" + owner.newDownloadFromNetworkSize / 1024f / 1024f);
            // Only mobile data can trigger the prompt. Any other reachability, including no
            // connection, approves the download automatically.
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                // The size is in bytes and is converted to MB here. For example, 3,145,728 bytes /
                // 1024 / 1024 = 3, which is above 2, so the user is asked.
                if (owner.newDownloadFromNetworkSize / 1024f / 1024f > 2)
                {
                    downloadTipInfo.text = "檢測到當前有新的遊戲版本，是否安裝更新包？更新下載需要消耗"
                        + owner.newDownloadFromNetworkSize / 1024f / 1024f
                        + "M流量，建議在WIFI環境下進行更新。(選擇\"取消\"則退出遊戲)";
                    // Yields one frame per pass until ClickYes or ClickCancel sets isClick.
                    while (!isClick)
                    {
                        yield return null;
                    }
                }
                else
                {
                    //小于2M不提示，直接下载
                    owner.downloadNetworkYes = true;
                    tip1.SetActive(false);
                    tip2.SetActive(true);                    
                }
            }
            else
            {
                owner.downloadNetworkYes = true;
                tip1.SetActive(false);
                tip2.SetActive(true);
            }
            yield return null;
            Debug.Log("包大小：" + owner.newDownloadFromNetworkSize);
            //继续
            if (owner.downloadNetworkYes)
            {
                downloadProgress.value = 0;
                //开始下载，开启更新进度条
                StartCoroutine(WaitDownload(owner));
            }
            //停止下载
            else
            {
                // Clearing the instance makes CreateUI build a new copy next time instead of
                // returning this destroyed one.
                UpdateTestingUI.instance = null;
                Destroy(this.gameObject);
                owner.testingUI = null;
            }
        }

        public IEnumerator WaitDownload(AssetBundleUpdate owner)
        {
            // Delays the first refresh by one frame.
            yield return null;
            // Refreshes once per frame until the owner clears isInNetDoloading.
            while (owner.isInNetDoloading)
            {
                // The percentage is truncated to two decimals. For example, netProgress 0.123456
                // gives 1234, then 12.34.
                downloadInfo.text = String.Format("{0:f2}% ({1:f2}M/{2:f2}M)",
                    (int)(owner.netProgress * 10000) / 100.0f,
                    owner.currentNetDownloadSize / 1024f / 1024f,
                    owner.totalNetDownloadSize / 1024f / 1024f);
                downloadProgress.value = owner.netProgress;
                yield return null;
            }
        }

        //生成对象
        public static UpdateTestingUI CreateUI()
        {
            // Reuses a live instance, so repeated calls do not stack prompts.
            if (UpdateTestingUI.instance != null)
                return UpdateTestingUI.instance;
            GameObject o = Resources.Load("Load/Prefabs/UpdateTestingUI") as GameObject;
            o = GameObject.Instantiate(o);
            return o.GetComponent<UpdateTestingUI>();
        }
    }
}
