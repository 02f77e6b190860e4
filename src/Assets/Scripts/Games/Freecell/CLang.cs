/*
 * Sets freecell's three texts for a language chosen by name. Each array is indexed by that name's
 * position in global::CLang.s_aLanguages. The fields stay null until setLanguage has run.
 */
namespace freecell{
// Freecell's own texts.
public static class CLang {
	public static string TEXT_HELP1_PAGE2;
	public static string TEXT_HINT;
	public static string TEXT_HINT_MOVE;

	public static void setLanguage(string szLang){
		// IndexOf gives -1 for a name not in the list, and Max turns that into 0, the first entry.
		int iLang = System.Math.Max(0, System.Array.IndexOf(global::CLang.s_aLanguages, szLang));
		TEXT_HELP1_PAGE2 = new string[]{ "YOU WIN!", "HAI VINTO!", "VOUS AVEZ GAGNÉ!", "¡HAS GANADO!", "VOCÊ VENCEU!", "DU HAST GEWONNEN!", "JE HEBT GEWONNEN!" }[iLang];
		// {0} is left for the caller to fill with a card count.
		TEXT_HINT = new string[]{ "YOU CAN MOVE ONLY {0} CARDS AT ONCE", "PUOI SPOSTARE SOLO {0} CARTE ALLA VOLTA", "VOUS NE POUVEZ DÉPLACER QUE {0} CARTES À LA FOIS",
			"SOLO PUEDES MOVER {0} CARTAS A LA VEZ", "SÓ PODE MOVER {0} CARTAS DE CADA VEZ", "DU KANNST NUR {0} KARTEN AUF EINMAL BEWEGEN", "JE KUNT MAAR {0} KAARTEN TEGELIJK VERPLAATSEN" }[iLang];
		TEXT_HINT_MOVE = new string[]{ "NO MORE MOVES AVAILABLE", "NON CI SONO PIÙ MOSSE", "PLUS AUCUN COUP POSSIBLE",
			"NO QUEDAN MOVIMIENTOS", "NÃO HÁ MAIS JOGADAS", "KEINE ZÜGE MEHR MÖGLICH", "GEEN ZETTEN MEER MOGELIJK" }[iLang];
	}
}
}
