// Stand-in for the obfuscated call proxies ex, ey, dz, dy and av that ucVideoList.UrlInputAndColumns.cs calls with
// hidden strings (their code was not shipped): the invalid-path image's click and the status
// message for a drop or clipboard without a URL. Nothing is decoded or done: each returns no text.
public static class HiddenCalls
{
    public static object ex(object format, object value) { return null; }

    public static void ey(object command, object argument) { }

    public static void dz(object window, object text) { }

    public static object dy(object first, object second) { return null; }

    public static object av() { return null; }
}
