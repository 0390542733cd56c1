/*
 * Popup config that carries a URL and is marked with WebView as its default popup type.
 */
namespace UI.Popup
{
    [DefaultPopupType(PopupType.WebView)]
    public class WebViewPopupConfig : PopupConfig
    {
        public string URL;
    }
}
