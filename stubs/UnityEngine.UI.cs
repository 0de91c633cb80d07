// A stand-in for Unity's UI, not Unity: only the member that src/PrologueController.cs calls.
namespace UnityEngine.UI
{
    public class InputField
    {
        /// <summary>
        /// What is typed; an empty string, not null, while nothing is.
        /// </summary>
        public string text = "";
    }
}
