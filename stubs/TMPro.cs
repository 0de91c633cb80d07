// A stand-in for TextMeshPro, not TextMeshPro: only the members that src/PrologueController.cs calls.
namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text = "";

        /// <summary>
        /// Starts at a large count, so a text shows in full until the script hides it.
        /// </summary>
        public int maxVisibleCharacters = 99999;

        public TMP_TextInfo textInfo => new TMP_TextInfo { characterCount = text.Length };
    }

    public class TMP_TextInfo
    {
        public int characterCount;
    }
}
