/*
 * Holds the shell's interface text as static string fields and fills them from one of seven
 * hard-coded language tables. setLanguage is the single entry point. It stores a checked language
 * name in CMain.s_szLang and passes the requested name on to the klondike, spider and freecell
 * CLang classes. It then runs the matching private setter, falling back to English for any name it
 * does not list. Each setter overwrites every text field, so the fields hold the language set last
 * and are null until the first setLanguage call.
 */
using UnityEngine;

public static class CLang 
{
	/// <summary>
	/// Lower-case names that setLanguage compares with exact, case-sensitive string equality.
	/// Because they are const, they also work as the case labels of its switch.
	/// </summary>
	public const string LANGUAGE_0 = "english";
	public const string LANGUAGE_1 = "italian";
    public const string LANGUAGE_2 = "french";
    public const string LANGUAGE_3 = "spanish";
    public const string LANGUAGE_4 = "portuguese";
    public const string LANGUAGE_5 = "german";
    public const string LANGUAGE_6 = "dutch";

	/// <summary>
	/// Localised text fields. All of them are null until setLanguage runs one of the _setLang
	/// setters, and every later call replaces each value, so no text from an earlier language
	/// survives a switch.
	/// </summary>
	public static string TEXT_KLONDIKE;
	public static string TEXT_SPIDER;
	public static string TEXT_FREECELL;
	public static string TEXT_FACEBOOK_FIRST_LOGIN;
	public static string TEXT_LOGIN;
	public static string TEXT_SOCIAL;
	public static string TEXT_STORE;
	public static string TEXT_OPTIONS;
	public static string TEXT_SURE_BUY;
	public static string TEXT_VIDEO;
	public static string TEXT_OOPS;
	public static string TEXT_GOOGLE;
	public static string TEXT_FACEBOOK;
	public static string TEXT_ADFREE;	
	public static string TEXT_ACHIEVEMENTS;
	public static string TEXT_LEADERBOARD;
	public static string TEXT_PLAY;
	public static string TEXT_CREDITS;	
	public static string TEXT_EXIT;	
	public static string TEXT_HINT;
	public static string TEXT_SCORE;
	public static string TEXT_TIME;
	public static string TEXT_BONUS_TIME;
	public static string TEXT_BONUS;
	public static string TEXT_BONUS_SCORE;
	public static string TEXT_SKIP;
	public static string TEXT_RETRY;
	public static string TEXT_HELP;
	public static string TEXT_SHUFFLE;
	public static string TEXT_RESTART;
	public static string TEXT_FINAL_SCORE;	
	public static string TEXT_YES;	
	public static string TEXT_NO;	
	public static string TEXT_TITLE_EXIT_FROM_GAME;	
	public static string TEXT_MSG_EXIT_FROM_GAME;
	public static string TEXT_LOADING;
	
	/// <summary>
	/// Difficulty labels, ordered from easiest (0) to hardest (2) in every table, so callers can
	/// pick one by a difficulty index.
	/// </summary>
	public static string TEXT_DIFF_0;
	public static string TEXT_DIFF_1;
	public static string TEXT_DIFF_2;
	
	
	public static string TEXT_CONGRATULATIONS;
	public static string TEXT_ERR_CALL_TITLE;
	public static string TEXT_ERR_CALL_MSG;
	
	/// <summary>
	/// Pieces of a share message. THINKYOU ends with a space and SCORE starts with one, so a number
	/// placed between them reads naturally: THINKYOU + 1500 + SCORE gives "Think you can beat my
	/// 1500 points?" in English.
	/// </summary>
	public static string FACEBOOK_TEXT_MYHIGHSCORE;
	public static string FACEBOOK_TEXT_THINKYOU;		
	public static string FACEBOOK_TEXT_SCORE;
	public static string FACEBOOK_TEXT_COMEPLAY;
	
	
	/// <summary>
	/// Notices for features that are not available at the moment. They are plain strings with no
	/// format placeholders.
	/// </summary>
	public static string TEXT_VIDEO_NOT_READY;
	public static string TEXT_GAMECENTER_NOT_READY;
	public static string TEXT_SHOP_NOT_READY;
	
	public static string TEXT_NEWS;
	
	public static string TEXT_GAME_MODE;
	
	/// <summary>
	/// Known language names. Index 0 is the fallback setLanguage reads when nothing matches, so
	/// reordering this array changes the default. The switch in setLanguage lists its cases
	/// separately, so a new language needs an entry here, a new constant, a new case and a new
	/// setter.
	/// </summary>
	public static string[] s_aLanguages = new string[]{LANGUAGE_0,LANGUAGE_1,LANGUAGE_2,LANGUAGE_3,LANGUAGE_4,LANGUAGE_5,LANGUAGE_6};
	
	/// <summary>
	/// Takes a lower-case language name. Matching is exact, so "Italian" falls back to English
	/// while "italian" selects the Italian table.
	/// </summary>
	public static void setLanguage(string szLang)
	{
		// Starts from the fallback so an unmatched or null name leaves English in place. Comparing
		// null with == just yields false rather than throwing.
		string szLangDef = s_aLanguages[0];
		// Linear scan with no early exit. The names are distinct, so at most one pass of the loop
		// can match, and the result is the same with or without a break.
		for(int i=0;i<s_aLanguages.Length;i++)
		{
			if(szLang == s_aLanguages[i])
			{
				szLangDef = szLang;
			}
		}
	    // Only the checked name is stored, so "japanese" is stored as "english". This lets other
	    // code rely on s_szLang always being one of the listed names after this call.
	    CMain.s_szLang = szLangDef;
        // The per-game classes receive the name exactly as passed, not the checked one, so each of
        // them applies its own handling to unlisted names.
        klondike.CLang.setLanguage(szLang);
        spider.CLang.setLanguage(szLang);
        freecell.CLang.setLanguage(szLang);
        // Switches on the original argument. A null or unlisted name reaches the default branch,
        // which loads the English table and so agrees with the fallback stored in CMain.s_szLang
        // above.
        switch(szLang)
        {
        case LANGUAGE_0:
            _setLang0();
            break;
        case LANGUAGE_1:
            _setLang1();
            break;
        case LANGUAGE_2:
            _setLang2();
            break;
        case LANGUAGE_3:
            _setLang3();
            break;
        case LANGUAGE_4:
            _setLang4();
            break;
        case LANGUAGE_5:
            _setLang5();
            break;
        case LANGUAGE_6:
            _setLang6();
            break;
        default:
            _setLang0();
            break;
        }
	}

    /// <summary>
    /// English table, also used by the default branch. The {0} in TEXT_FACEBOOK_FIRST_LOGIN is a
    /// composite-format placeholder: string.Format(TEXT_FACEBOOK_FIRST_LOGIN, 50) gives "Connect to
    /// Facebook to earn 50 coins at once!".
    /// </summary>
    static void _setLang0()
    {
        // The three game names keep the same text in every table.
        TEXT_KLONDIKE								= "KLONDIKE";
		TEXT_SPIDER									= "SPIDER";
		TEXT_FREECELL								= "FREECELL";
		TEXT_FACEBOOK_FIRST_LOGIN 					= "Connect to Facebook to earn {0} coins at once!"; 
		TEXT_VIDEO 									= "VIDEO"; 
		TEXT_LOGIN 									= "LOGIN"; 
		TEXT_SOCIAL 								= "SOCIAL";		
		TEXT_STORE 									= "STORE";
		TEXT_OPTIONS 								= "OPTIONS";
		TEXT_SURE_BUY 								= "DO YOU REALLY WANT TO BUY THIS ITEM?";
		TEXT_OOPS 									= "OOPS!!!";
		TEXT_GOOGLE 								= "GOOGLE";
		TEXT_FACEBOOK 								= "FACEBOOK";
		TEXT_ACHIEVEMENTS 							= "ACHIEVEMENTS";
		TEXT_LEADERBOARD							= "LEADERBOARD";
		TEXT_ADFREE 								= "ADFREE";	
		TEXT_PLAY 									= "PLAY";	
		TEXT_CREDITS 								= "CREDITS";	
		TEXT_EXIT 									= "EXIT";	
		TEXT_HINT									= "HINT";
		TEXT_SCORE									= "SCORE";
        TEXT_HELP                                   = "HELP";
        TEXT_SHUFFLE                                = "SHUFFLE";
        TEXT_RESTART                                = "RESTART";
		TEXT_RETRY									= "RETRY";
		TEXT_FINAL_SCORE							= "FINAL SCORE";
		TEXT_TIME									= "TIME";
		TEXT_BONUS_TIME								= "BONUS TIME";
		TEXT_BONUS									= "BONUS";
		TEXT_BONUS_SCORE							= "BONUS SCORE";
		TEXT_YES 									= "YES";
		TEXT_NO 									= "NO";
		// Title paired with TEXT_MSG_EXIT_FROM_GAME below. Both are reassigned together in each
		// table, so a language always has a matching title and message.
		TEXT_TITLE_EXIT_FROM_GAME 					= "WARNING";
		TEXT_MSG_EXIT_FROM_GAME 					= "DO YOU REALLY WANT TO LEAVE THE GAME?";		
		TEXT_SKIP									= "SKIP";
		TEXT_LOADING 								= "PLEASE WAIT...";
		
		TEXT_DIFF_0 								= "EASY";
		TEXT_DIFF_1 								= "MEDIUM";
		TEXT_DIFF_2 								= "HARD";
		
		TEXT_CONGRATULATIONS 						= "CONGRATULATIONS!";
		TEXT_ERR_CALL_TITLE 						= "CONNECTION ERROR";
		TEXT_ERR_CALL_MSG 							= "UNABLE TO CONNECT TO THE SERVER TO EXECUTE THE REQUIRED OPERATION!";
		
	
		FACEBOOK_TEXT_MYHIGHSCORE					= "My High Score";
		// The trailing space here and the leading space in FACEBOOK_TEXT_SCORE are what separate
		// the score from the words around it. Dropping either one runs the number into the text.
		FACEBOOK_TEXT_THINKYOU 						= "Think you can beat my ";		
		FACEBOOK_TEXT_SCORE 						= " points?";
		FACEBOOK_TEXT_COMEPLAY 						= "Come play this great game!";
		

		TEXT_VIDEO_NOT_READY						= "The video is not ready! Try later...";		
		TEXT_GAMECENTER_NOT_READY					= "You are not logged on GameCenter! Please login to use all game's functionality";
		TEXT_SHOP_NOT_READY							= "The shop is not ready! Try later...";
		
		TEXT_NEWS									= "NEW";
		
		TEXT_GAME_MODE								= "GAME MODE";
    }

    /// <summary>
    /// Italian table, with the same field set as the English one. Keep the {0} placeholder in
    /// TEXT_FACEBOOK_FIRST_LOGIN. A translation without it silently drops the coin count, and one
    /// using {1} makes string.Format throw a FormatException when only one argument is supplied.
    /// </summary>
    static void _setLang1()
    {
        TEXT_KLONDIKE								= "KLONDIKE";
		TEXT_SPIDER									= "SPIDER";
		TEXT_FREECELL								= "FREECELL";
		TEXT_FACEBOOK_FIRST_LOGIN 					= "Connettiti a facebook e guadagna subito {0} monete!"; 
		TEXT_VIDEO 									= "VIDEO"; 
		TEXT_LOGIN 									= "ACCEDI"; 
		TEXT_SOCIAL 								= "SOCIAL";		
		TEXT_STORE 									= "STORE";
		TEXT_OPTIONS 								= "OPZIONI";
		TEXT_SURE_BUY 								= "VUOI DAVVERO COMPRARE QUESTO ARTICOLO?";
		TEXT_OOPS 									= "OOPS!!!";
		TEXT_GOOGLE 								= "GOOGLE";
		TEXT_FACEBOOK 								= "FACEBOOK";
		TEXT_ACHIEVEMENTS 							= "ACHIEVEMENTS";
		TEXT_LEADERBOARD							= "CLASSIFICA";
		TEXT_ADFREE 								= "ADFREE";
		TEXT_PLAY 									= "GIOCA";
		TEXT_CREDITS 								= "CREDITS";
		TEXT_EXIT 									= "ESCI";
		TEXT_HINT									= "AIUTO";
		TEXT_SCORE									= "PUNTEGGIO";
		TEXT_HELP									= "AIUTO";
		TEXT_SHUFFLE								= "MISCHIA";
		TEXT_RESTART								= "RIPETI";
		TEXT_RETRY									= "RIPROVA";
		TEXT_FINAL_SCORE							= "PUNTEGGIO FINALE";
		TEXT_TIME									= "TEMPO";
		TEXT_BONUS_TIME								= "TEMPO BONUS";
		TEXT_BONUS									= "BONUS";
		TEXT_BONUS_SCORE							= "PUNTEGGIO BONUS";
		TEXT_YES 									= "SI";
		TEXT_NO 									= "NO";
		TEXT_TITLE_EXIT_FROM_GAME 					= "ATTENZIONE";
		TEXT_MSG_EXIT_FROM_GAME 					= "SEI SICURO DI VOLER USCIRE DAL GIOCO?";
		TEXT_SKIP									= "SALTA";
		TEXT_LOADING 								= "CARICAMENTO...";
		
		TEXT_DIFF_0 								= "FACILE";
		TEXT_DIFF_1 								= "MEDIO";
		TEXT_DIFF_2 								= "DIFFICILE";
		
		TEXT_CONGRATULATIONS 						= "CONGRATULAZIONI!";
		TEXT_ERR_CALL_TITLE 						= "ERRORE DI CONNESSIONE";
		TEXT_ERR_CALL_MSG 							= "IMPOSSIBILE CONTATTARE IL SERVER PER EFFETTUARE L'OPERAZIONE DESIDERATA!";
		
	
		FACEBOOK_TEXT_MYHIGHSCORE					= "Il mio punteggio";
		// Keeps the trailing space so a score can follow directly: "Pensi di poter battere i miei
		// " + 1500 + " punti?".
		FACEBOOK_TEXT_THINKYOU 						= "Pensi di poter battere i miei ";		
		FACEBOOK_TEXT_SCORE 						= " punti?";
		FACEBOOK_TEXT_COMEPLAY 						= "Prova questo fantastico gioco!";
		
		TEXT_VIDEO_NOT_READY						= "Il video non è pronto! Rirova più tardi...";
		TEXT_GAMECENTER_NOT_READY					= "Non sei connesso su GameCenter! Connettiti per usare tutte le funzionalità del gioco";
		TEXT_SHOP_NOT_READY							= "Lo shop non è pronto! Riprova più tardi...";
		
		TEXT_NEWS									= "NOVITA'";
		
		TEXT_GAME_MODE								= "MODALITA' DI GIOCO";
    }
    
    /// <summary>
    /// French table, selected only for the exact name "french". Like the other setters, it must
    /// assign every field, or text from the previously selected language would stay in the fields
    /// it skips.
    /// </summary>
    static void _setLang2()
    {
        TEXT_KLONDIKE							    = "KLONDIKE";
        TEXT_SPIDER								    = "SPIDER";
        TEXT_FREECELL							    = "FREECELL";
        // The placeholder stays as {0}, matching every other table, so a single format argument
        // works in each language.
        TEXT_FACEBOOK_FIRST_LOGIN 				    = "Connectez-vous à Facebook pour gagner {0} pièces de suite!"; 
        TEXT_VIDEO 								    = "VIDEO"; 
        TEXT_LOGIN 								    = "CONNEXION"; 
        TEXT_SOCIAL 							    = "SOCIAL";		
        TEXT_STORE 								    = "STORE";
        TEXT_OPTIONS 							    = "OPTIONS";
        TEXT_SURE_BUY 							    = "VOULEZ-VOUS VRAIMENT ACHETER CET ARTICLE?";
        TEXT_OOPS 								    = "OOPS!!!";
        TEXT_GOOGLE 							    = "GOOGLE";
        TEXT_FACEBOOK 							    = "FACEBOOK";
        TEXT_ACHIEVEMENTS 						    = "Progrès";
        TEXT_LEADERBOARD						    = "Classement";
        TEXT_ADFREE 							    = "ADFREE";	
        TEXT_PLAY 								    = "JOUES";	
        TEXT_CREDITS 							    = "CREDITS";	
        TEXT_EXIT 								    = "SORTIE";	
        TEXT_HINT								    = "AIDE";
        TEXT_SCORE								    = "SCORE";
        TEXT_HELP								    = "AIDER";
        TEXT_SHUFFLE							    = "BATS";
        TEXT_RESTART							    = "RECOMMENCES";
        TEXT_RETRY								    = "RÉESSAIE";
        TEXT_FINAL_SCORE						    = "SCORE FINAL";
        TEXT_TIME								    = "TEMPS";
        TEXT_BONUS_TIME							    = "TEMPS PRIME";
        TEXT_BONUS								    = "PRIME";
        TEXT_BONUS_SCORE						    = "SCORE BONUS";
        TEXT_YES 								    = "OUI";
        TEXT_NO 								    = "NON";
        TEXT_TITLE_EXIT_FROM_GAME 				    = "ATTENTION";
        TEXT_MSG_EXIT_FROM_GAME 				    = "VOULEZ-VOUS LAISSER LE JEU?";		
        TEXT_SKIP								    = "PASSER";
        TEXT_LOADING 							    = "VEUILLEZ PATIENTER...";
        
        TEXT_DIFF_0 							    = "FACILE";
        TEXT_DIFF_1 							    = "MOYENNE";
        TEXT_DIFF_2 							    = "DIFFICILE";
        
        TEXT_CONGRATULATIONS 					    = "FÉLICITATIONS!";
        TEXT_ERR_CALL_TITLE 					    = "ERREUR DE CONNEXION";
        TEXT_ERR_CALL_MSG 						    = "IMPOSSIBLE DE SE CONNECTER AU SERVEUR POUR EXÉCUTER L'OPÉRATION REQUISE!";
        
        FACEBOOK_TEXT_MYHIGHSCORE				    = "Mon Meilleur Score";
        // Same spacing rule as the other tables: trailing space here, leading space in the next
        // field.
        FACEBOOK_TEXT_THINKYOU 					    = "Pensez-vous pouvoir battre mon ";		
        FACEBOOK_TEXT_SCORE 					    = " points?";
        FACEBOOK_TEXT_COMEPLAY 					    = "Venez jouer à ce grand jeu!";
		
		TEXT_VIDEO_NOT_READY						= "La video n'est pas prête! Veuillez essayer plus tard...";
		TEXT_GAMECENTER_NOT_READY					= "You are not logged on GameCenter! Please login to use all game's functionality";
		TEXT_SHOP_NOT_READY							= "Le shop n'est pas prête! Veuillez essayer plus tard...";
		
		TEXT_NEWS									= "NOUVEAU";
		
		TEXT_GAME_MODE								= "MODE DE JEU";
    }
    
    /// <summary>
    /// Spanish table, selected for "spanish". Its field assignments mirror the English table one
    /// for one, so a new field must be added here as well.
    /// </summary>
    static void _setLang3()
    {
        TEXT_KLONDIKE								= "KLONDIKE";
		TEXT_SPIDER									= "SPIDER";
		TEXT_FREECELL								= "FREECELL";
		// Single {0} placeholder for the coin count, as in the other tables.
		TEXT_FACEBOOK_FIRST_LOGIN 					= "Conectate a Facebook para ganar {0} monedas de inmediato!"; 
		TEXT_VIDEO 									= "VIDEO"; 
		TEXT_LOGIN 									= "LOGIN"; 
		TEXT_SOCIAL 								= "SOCIAL";		
		TEXT_STORE 									= "NEGOCIO";
		TEXT_OPTIONS 								= "OPCIÓN";
		TEXT_SURE_BUY 								= "Está seguro de querer comprar este artículo?";
		TEXT_OOPS 									= "OOPS!!!";
		TEXT_GOOGLE 								= "GOOGLE";
		TEXT_FACEBOOK 								= "FACEBOOK";
		TEXT_ACHIEVEMENTS 							= "Logros";
		TEXT_LEADERBOARD							= "Clasificación";
		TEXT_ADFREE 								= "ADFREE";	
		TEXT_PLAY 									= "JUEGAS";	
		TEXT_CREDITS 								= "CREDITS";	
		TEXT_EXIT 									= "SALES";	
		TEXT_HINT									= "SUGERENCIA";
		TEXT_SCORE									= "MARCADOR";
        TEXT_HELP									= "AYUDA";
        TEXT_SHUFFLE								= "MEZCLA";
        TEXT_RESTART								= "RECOMIENZAS";
		TEXT_RETRY									= "REINTENTA";
		TEXT_FINAL_SCORE							= "PUNTUACIÓN FINAL";
		TEXT_TIME									= "TIEMPO";
		TEXT_BONUS_TIME								= "TIEMPO BONUS";
		TEXT_BONUS									= "BONUS";
		TEXT_BONUS_SCORE							= "MARCADOR BONUS";
		TEXT_YES 									= "SÍ";
		TEXT_NO 									= "NO";
		TEXT_TITLE_EXIT_FROM_GAME 					= "ADVERTENCIA";
		TEXT_MSG_EXIT_FROM_GAME 					= "¿SEGURO QUE DEJA EL JUEGO?";
		TEXT_SKIP									= "SALTARSE";
		TEXT_LOADING 								= "ESPERE POR FAVOR ...";
		
		TEXT_DIFF_0 								= "FÁCIL";
		TEXT_DIFF_1 								= "MEDIANO";
		TEXT_DIFF_2 								= "DIFÍCIL";
		
		TEXT_CONGRATULATIONS 						= "CONGRATULACIONES!";
		TEXT_ERR_CALL_TITLE 						= "ERROR DE CONEXIÓN";
		TEXT_ERR_CALL_MSG 							= "¡ NO ES POSIBLE CONECTARSE AL SERVIDOR PARA EJECUTAR LA OPERACIÓN SOLICITADA !";
		
	
		FACEBOOK_TEXT_MYHIGHSCORE					= "Mi puntaje más alto";
		FACEBOOK_TEXT_THINKYOU 						= "Piensa que puede vencer a mi ";		
		FACEBOOK_TEXT_SCORE 						= " puntos?";
		FACEBOOK_TEXT_COMEPLAY 						= "Ven a jugar este gran juego!";
		
		TEXT_VIDEO_NOT_READY						= "El video no está listo! Por favor intente mas tarde...";
		TEXT_GAMECENTER_NOT_READY					= "You are not logged on GameCenter! Please login to use all game's functionality";
		TEXT_SHOP_NOT_READY							= "La tienda no está lista! Por favor intente mas tarde...";
		
		TEXT_NEWS									= "NUEVO";
		
		TEXT_GAME_MODE								= "MODO DE JUEGO";
    }
    
    /// <summary>
    /// Portuguese table, selected for "portuguese". Any new text field must be assigned here too,
    /// since the fields are shared by all languages.
    /// </summary>
    static void _setLang4()
    {
	    TEXT_KLONDIKE								= "KLONDIKE";
		TEXT_SPIDER									= "SPIDER";
		TEXT_FREECELL								= "FREECELL";
		// Keeps the {0} placeholder so the same string.Format call works as in the English table.
		TEXT_FACEBOOK_FIRST_LOGIN 					= "Conectar-se a Facebook para ganhar {0} moedas imediatamente!"; 
		TEXT_VIDEO 									= "VIDEO"; 
		TEXT_LOGIN 									= "LOGIN"; 
		TEXT_SOCIAL 								= "SOCIAL";		
		TEXT_STORE 									= "LOJA";
		TEXT_OPTIONS 								= "OPÇÕES";
		TEXT_SURE_BUY 								= "Você realmente quer para comprar este item?";
		TEXT_OOPS 									= "OOPS!!!";
		TEXT_GOOGLE 								= "GOOGLE";
		TEXT_FACEBOOK 								= "FACEBOOK";
		TEXT_ACHIEVEMENTS 							= "Conquistas";
		TEXT_LEADERBOARD							= "Classificacao";
		TEXT_ADFREE 								= "ADFREE";	
		TEXT_PLAY 									= "JOGA";	
		TEXT_CREDITS 								= "CREDITS";	
		TEXT_EXIT 									= "SAIR";	
		TEXT_HINT									= "SUGESTÃO";
		TEXT_SCORE									= "ESCORE";
        TEXT_HELP                                   = "AJUDA";
        TEXT_SHUFFLE                                = "EMBARALHAR";
        TEXT_RESTART                                = "RECOMENÇAR";
		TEXT_RETRY									= "TENTA NOVAMENTE";
		TEXT_FINAL_SCORE							= "PONTUAÇÃO FINAL";
		TEXT_TIME									= "TEMPO";
		TEXT_BONUS_TIME								= "TEMO BÔNUS";
		TEXT_BONUS									= "BÔNUS";
		TEXT_BONUS_SCORE							= "ESCORE BÔNUS";
		TEXT_YES 									= "SIM";
		TEXT_NO 									= "NÃO";
		TEXT_TITLE_EXIT_FROM_GAME 					= "CUIDADO";
		TEXT_MSG_EXIT_FROM_GAME 					= "VOCÊ QUER SAIR DO JOGO?";		
		TEXT_SKIP									= "SALTAR";
		TEXT_LOADING 								= "AGUARDE POR FAVOR ...";
		
		TEXT_DIFF_0 								= "FÁCIL";
		TEXT_DIFF_1 								= "MÉDIO";
		TEXT_DIFF_2 								= "DIFÍCIL ";
		
		TEXT_CONGRATULATIONS 						= "PARABÉNS!";
		TEXT_ERR_CALL_TITLE 						= "ERRO DE CONEXÃO";
		TEXT_ERR_CALL_MSG 							= "IMPOSSÍVEL SE CONECTAR AO SERVER PARA EXECUTAR A OPERAÇÃO NECESSÁRIA!";
		

		FACEBOOK_TEXT_MYHIGHSCORE					= "A minha melhor pontuacao";
		// The trailing space lets the score follow directly, and FACEBOOK_TEXT_SCORE supplies the
		// closing word.
		FACEBOOK_TEXT_THINKYOU 						= "Acha que me consegue superar a minha ";		
		FACEBOOK_TEXT_SCORE 						= " pontuacao?";
		FACEBOOK_TEXT_COMEPLAY 						= "Venha jogar este jogo fantastico!";	

		TEXT_VIDEO_NOT_READY						= "O vídeo não está pronto! Per favor tente mais tarde...";
		TEXT_GAMECENTER_NOT_READY					= "You are not logged on GameCenter! Please login to use all game's functionality";
		TEXT_SHOP_NOT_READY							= "A loja não está pronta! Per favor tente mais tarde...";
		
		TEXT_NEWS									= "NOVO";
		
		TEXT_GAME_MODE								= "MODO DE JOGO";
    }
    
     /// <summary>
     /// German table, selected for "german". It writes every field the other setters write, so
     /// switching to German replaces all earlier text.
     /// </summary>
     static void _setLang5()
    {
        TEXT_KLONDIKE								= "KLONDIKE";
		TEXT_SPIDER									= "SPIDER";
		TEXT_FREECELL								= "FREECELL";
		// {0} is still the only placeholder, so one format argument fills it.
		TEXT_FACEBOOK_FIRST_LOGIN 					= "Mit Facebook verbinden und {0} Münzen verdienen, sofort!"; 
		TEXT_VIDEO 									= "VIDEO"; 
		TEXT_LOGIN 									= "LOGIN"; 
		TEXT_SOCIAL 								= "SOZIALE";		
		TEXT_STORE 									= "GESCHÄFT";
		TEXT_OPTIONS 								= "OPTIONEN";
		TEXT_SURE_BUY 								= "SIE wirklich wollen diesen Artikel kaufen?";
		TEXT_OOPS 									= "OOPS!!!";
		TEXT_GOOGLE 								= "GOOGLE";
		TEXT_FACEBOOK 								= "FACEBOOK";
		TEXT_ACHIEVEMENTS 							= "Leistung";
		TEXT_LEADERBOARD							= "Rangliste";
		TEXT_ADFREE 								= "ADFREE";	
		TEXT_PLAY 									= "SPIELEN";	
		TEXT_CREDITS 								= "CREDITS";	
		TEXT_EXIT 									= "VERLASSEN";	
		TEXT_HINT									= "TIPP";
		TEXT_SCORE									= "PARTITUR";
        TEXT_HELP                                   = "BEISTAND";
        TEXT_SHUFFLE                                = "MISCHEN";
        TEXT_RESTART                                = "NEU STARTEN";
		TEXT_RETRY									= "WIEDERHOLEN";
		TEXT_FINAL_SCORE							= "ENDSTAND";
		TEXT_TIME									= "ZEIT";
		TEXT_BONUS_TIME								= "BONUS-ZEIT";
		TEXT_BONUS									= "BONUS";
		TEXT_BONUS_SCORE							= "BONUSPUNKTE";
		TEXT_YES 									= "JA";
		TEXT_NO 									= "NEIN";
		TEXT_TITLE_EXIT_FROM_GAME 					= "ACHTUNG";
		TEXT_MSG_EXIT_FROM_GAME 					= "WOLLEN SIE DAS SPIEL VERLASSEN?";		
		TEXT_SKIP									= "ÜBERGEHEN";
		TEXT_LOADING 								= "BITTE WARTEN...";
		
		TEXT_DIFF_0 								= "LEICHT";
		TEXT_DIFF_1 								= "MITTEL";
		TEXT_DIFF_2 								= "HART";
		
		TEXT_CONGRATULATIONS 						= "GLÜCKWÜNSCHE!";
		TEXT_ERR_CALL_TITLE 						= "VERBINDUNGSFEHLER";
		TEXT_ERR_CALL_MSG 							= "KEINE VERBINDUNG ZUM SERVER HERSTELLEN, UM DIE GEWÜNSCHTE OPERATION AUSFÜHREN KANN!";

		FACEBOOK_TEXT_MYHIGHSCORE					= "Mein High Score";
		FACEBOOK_TEXT_THINKYOU 						= "Kannst du meine Punkte schlagen? ";		
		FACEBOOK_TEXT_SCORE 						= " Punkte?";
		FACEBOOK_TEXT_COMEPLAY 						= "Komm dieses tolles Spiel zu machen!";	

		TEXT_VIDEO_NOT_READY						= "Das Video ist nicht fertig! Bitte versuch es später...";
		TEXT_GAMECENTER_NOT_READY					= "You are not logged on GameCenter! Please login to use all game's functionality";
		TEXT_SHOP_NOT_READY							= "Der Laden ist nicht fertig! Bitte versuch es später...";
		
		TEXT_NEWS									= "NEU";
		
		TEXT_GAME_MODE								= "SPIELMODUS";
    }
    
    /// <summary>
    /// Dutch table, the last listed case. Any language added after it needs its own constant, an
    /// array entry in s_aLanguages, a case in setLanguage and a setter like this one.
    /// </summary>
    static void _setLang6()
    {
        TEXT_KLONDIKE								= "KLONDIKE";
		TEXT_SPIDER									= "SPIDER";
		TEXT_FREECELL								= "FREECELL";
		// The placeholder is kept as {0} for the coin count.
		TEXT_FACEBOOK_FIRST_LOGIN 					= "Verbinden met Facebook om {0} munten onmiddellijk te verdienen!"; 
		TEXT_VIDEO 									= "VIDEO"; 
		TEXT_LOGIN 									= "LOG IN"; 
		TEXT_SOCIAL 								= "SOCIAAL";		
		TEXT_STORE 									= "WINKEL";
		TEXT_OPTIONS 								= "OPTIES";
		TEXT_SURE_BUY 								= "WIL JE ECHT HET KOPEN?";
		TEXT_OOPS 									= "OOPS!!!";
		TEXT_GOOGLE 								= "GOOGLE";
		TEXT_FACEBOOK 								= "FACEBOOK";
		TEXT_ACHIEVEMENTS 							= "prestatie";
		TEXT_LEADERBOARD							= "leaderboard";
		TEXT_ADFREE 								= "ADFREE";
		TEXT_PLAY 									= "SPELEN";	
		TEXT_CREDITS 								= "CREDITS";	
		TEXT_EXIT 									= "UITGANG";	
		TEXT_HINT									= "TIP";
		TEXT_SCORE									= "PARTITUUR";
        TEXT_HELP                                   = "HULP";
        TEXT_SHUFFLE                                = "SCHUIFELEN";
        TEXT_RESTART                                = "OPNIEUW BEGINNEN";
		TEXT_RETRY									= "OPNIEUW PROBEREN";
		TEXT_FINAL_SCORE							= "EINDSCORE";
		TEXT_TIME									= "TIJD";
		TEXT_BONUS_TIME								= "BONUS TIJD";
		TEXT_BONUS									= "BONUS";
		TEXT_BONUS_SCORE							= "BONUS SCORE";
		TEXT_YES 									= "JA";
		TEXT_NO 									= "NEE";
		TEXT_TITLE_EXIT_FROM_GAME 					= "ATTENTIE";
		TEXT_MSG_EXIT_FROM_GAME 					= "WIL JE HET SPEL TE VERLATEN?";		
		TEXT_SKIP									= "OVERSLAAN";
		TEXT_LOADING 								= "EVEN GEDULD AUB...";
		
		TEXT_DIFF_0 								= "EENVOUDIG";
		TEXT_DIFF_1 								= "GEMIDDELD";
		TEXT_DIFF_2 								= "HARDE";
		
		TEXT_CONGRATULATIONS 						= "GEFELICITEERD!";
		TEXT_ERR_CALL_TITLE 						= "VERBINDINGSFOUT";
		TEXT_ERR_CALL_MSG 							= "GEEN VERBINDING MET DE SERVER OM DE GEWENSTE HANDELING UIT TE VOEREN!";
		
		FACEBOOK_TEXT_MYHIGHSCORE					= "My High Score";
		// Trailing space kept so the score can be placed right after it.
		FACEBOOK_TEXT_THINKYOU 						= "Denk je dat je kan verslaan mijn ";		
		FACEBOOK_TEXT_SCORE 						= " punten?";
		FACEBOOK_TEXT_COMEPLAY 						= "Kom spelen dit geweldige spel!";

		TEXT_VIDEO_NOT_READY						= "De video is nog  niet klaar! Probeer het later alstublieft...";
		TEXT_GAMECENTER_NOT_READY					= "You are not logged on GameCenter! Please login to use all game's functionality";
		TEXT_SHOP_NOT_READY							= "De winkel is nog  niet klaar! Probeer het later alstublieft...";
		
		TEXT_NEWS									= "NIEUW";
		
		TEXT_GAME_MODE								= "SPELMODUS";
    }
}
