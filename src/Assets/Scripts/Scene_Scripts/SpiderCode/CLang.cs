/*
 * Sets spider's two texts by the language's position in global::CLang.s_aLanguages. A name not in
 * the list falls back to the first entry, and the texts stay null before setLanguage runs.
 */
namespace spider
{
    // Spider's own texts.
    public static class CLang
    {
        public static string TEXT_HELP1_PAGE2;
        public static string TEXT_DECK;

        public static void setLanguage(string szLang)
        {
            int iLang = System.Math.Max(0, System.Array.IndexOf(global::CLang.s_aLanguages, szLang));
            TEXT_HELP1_PAGE2 = new string[] { "YOU WIN!", "HAI VINTO!", "VOUS AVEZ GAGNÉ!", "¡HAS GANADO!", "VOCÊ VENCEU!", "DU HAST GEWONNEN!", "JE HEBT GEWONNEN!" }[iLang];
            // This is the message shown when a deal is refused because a column is empty.
            TEXT_DECK = new string[] { "YOU CAN'T DEAL WHILE A COLUMN IS EMPTY", "NON PUOI DISTRIBUIRE CON UNA COLONNA VUOTA", "IMPOSSIBLE DE DISTRIBUER AVEC UNE COLONNE VIDE",
                "NO PUEDES REPARTIR CON UNA COLUMNA VACÍA", "NÃO PODE DISTRIBUIR COM UMA COLUNA VAZIA", "KEIN AUSTEILEN, SOLANGE EINE SPALTE LEER IST", "JE KUNT NIET DELEN ZOLANG EEN KOLOM LEEG IS" }[iLang];
        }
    }
}
