// Stand-in for the mobile ads service: shows no ad and hands control straight back.
using System;

public class CAdsManager
{
    public static CAdsManager s_oAdsManager = new CAdsManager();

    public int iInterstitialAsked;

    public void showInterstitial(Action cbClosed)
    {
        iInterstitialAsked++;
        if (cbClosed != null) cbClosed();
    }
}
