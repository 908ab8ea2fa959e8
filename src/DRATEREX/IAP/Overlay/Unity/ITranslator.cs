using DRATEREX.IAP.Promises;

namespace DRATEREX.IAP.Overlay.Unity
{
    public interface ITranslator
    {
        /// <summary>
        /// Resolves with the text in the player's language once that language is loaded.
        /// </summary>
        IPromise<string> GetLocalizedText(string englishText);
    }
}
