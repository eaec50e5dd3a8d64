// Stand-in for Naver N-Store's IAP plug-in: no Naver app here, so login answers through the error callback.
using System;

public class NIAPNativeExtension
{
    private static readonly NIAPNativeExtension instance = new NIAPNativeExtension();

    public static NIAPNativeExtension Instance { get { return instance; } }

    public void login(Action<string> onSuccess, Action<string> onError)
    {
        if (onError != null)
            onError("Not signed in: Naver is not available");
    }
}
