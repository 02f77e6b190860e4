/*
 * Sets Klondike's one text by the language's index in the shared list, with the first entry for an
 * unknown name.
 */
namespace klondike
{
    // Klondike's own texts.
    public static class CLang
    {
        public static string TEXT_HELP1_PAGE2;

        public static void setLanguage(string szLang)
        {
            int iLang = System.Math.Max(0, System.Array.IndexOf(global::CLang.s_aLanguages, szLang));
            TEXT_HELP1_PAGE2 = new string[] { "YOU WIN!", "HAI VINTO!", "VOUS AVEZ GAGNÉ!", "¡HAS GANADO!", "VOCÊ VENCEU!", "DU HAST GEWONNEN!", "JE HEBT GEWONNEN!" }[iLang];
        }
    }
}
