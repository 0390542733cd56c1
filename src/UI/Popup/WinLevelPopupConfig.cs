/*
 * Popup config carrying stars, score, top score and level, marked with WinLevel as its default
 * popup type.
 */
namespace UI.Popup
{
    [DefaultPopupType(PopupType.WinLevel)]
    public class WinLevelPopupConfig : PopupConfig
    {
        public long stars;
        public long score;
        public long topScore;
        public int level;
    }
}
