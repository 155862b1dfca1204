// Shared part of the ad network stand-ins below (Chartboost, Google Mobile Ads, InMobi): no network
// and no real ads. An ad loads when its SDK was started with all its ids, and is used up when shown.
using System;
using System.Linq;

namespace AdNetworkStandIns
{
    public class StandInAd
    {
        readonly string[] ids;
        bool loaded;

        public event Action OnLoaded;
        public event Action OnShown;
        public event Action OnClosed;
        public event Action<string> OnFailed;

        protected StandInAd(params string[] ids) { this.ids = ids; }

        public bool IsLoaded() => loaded;

        public void Load()
        {
            loaded = ids.All(id => !string.IsNullOrEmpty(id));
            if (loaded) OnLoaded?.Invoke();
            else OnFailed?.Invoke("no fill: the SDK was not started with its ids");
        }

        public void Show()
        {
            if (!loaded)
            {
                OnFailed?.Invoke("no ad loaded");
                return;
            }
            loaded = false;
            OnShown?.Invoke();
            OnClosed?.Invoke();
        }
    }
}
