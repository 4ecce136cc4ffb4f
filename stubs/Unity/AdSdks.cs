// Stand-ins for the ad SDKs (Adfurikun, GameFeat, appC, Bead, Gree AdSdk): no ads, only the flags and
// calls the game uses; each prints one line when set or called.
using System;

static class AdLog
{
    public static void Set(string flag, bool value) => Console.WriteLine($"ad: {flag} = {value}");
}

public static class AdfurikunUtility
{
    public static bool openAdfuri { set => AdLog.Set("AdfurikunUtility.openAdfuri", value); }
    public static bool closeAdfuri { set => AdLog.Set("AdfurikunUtility.closeAdfuri", value); }
}

public static class GameFeatObserver
{
    public static bool openTopIcon { set => AdLog.Set("GameFeatObserver.openTopIcon", value); }
    public static bool CloseTopIcon { set => AdLog.Set("GameFeatObserver.CloseTopIcon", value); }
    public static bool openListView { set => AdLog.Set("GameFeatObserver.openListView", value); }
}

public static class appCPlayer
{
    public static bool OpenMoveIconTopFlag { set => AdLog.Set("appCPlayer.OpenMoveIconTopFlag", value); }
    public static bool CloseMoveIconFlag { set => AdLog.Set("appCPlayer.CloseMoveIconFlag", value); }
    public static bool OpenApcFlag { set => AdLog.Set("appCPlayer.OpenApcFlag", value); }
}

public static class BeadSDKDemo
{
    public static bool BeadOpen { set => AdLog.Set("BeadSDKDemo.BeadOpen", value); }
    public static bool BeadCloseOk { set => AdLog.Set("BeadSDKDemo.BeadCloseOk", value); }
}

namespace Gree.AdSdk
{
    public class AdViewNative
    {
        public static AdViewNative Instance { get; } = new AdViewNative();
        public void SetPublisherId(string id) => Console.WriteLine("ad: AdViewNative.SetPublisherId " + id);
        public void Log(string s) => Console.WriteLine("ad: " + s);
    }
}
