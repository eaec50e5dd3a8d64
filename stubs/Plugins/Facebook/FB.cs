// Stand-in for the Facebook Unity SDK 6.x: no Facebook app here, so no one is ever signed in and Login answers with an error.
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }

    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }
}

public static class FB
{
    public static bool IsLoggedIn { get { return false; } }

    public static string UserId { get { return string.Empty; } }

    public static void Login(string scope, FacebookDelegate callback)
    {
        if (callback != null)
            callback(new FBResult(string.Empty, "Not signed in: Facebook is not available"));
    }
}
