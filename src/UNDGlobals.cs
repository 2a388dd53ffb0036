/*
 * Holds the app's global switches, French user-facing text, the server base URL, scene lookup
 * helpers and geographic math, all as static members. The lookup helpers search the scene by name
 * or tag on every call and cache nothing, so the named or tagged objects must exist and be active
 * when they are called. GetPosition copies the device's last location fix into one shared
 * Coordinate field. Distances come back in different units: GetDistanceBetween2Coords gives
 * kilometres on a sphere, DistancePythagoras gives metres on a flat approximation.
 * AngleFromCoordinate gives a compass bearing in degrees.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UNDGlobals {

	/// <summary>
	/// Debug switches read by other code; all start off.
	/// </summary>
	public static bool DEBUG_DELETE_ALL_AT_START = false;
	public static bool DEBUG_FORCE_END_GAME = false;
	public static bool DEBUG_URL = false;

	/// <summary>
	/// French user-facing messages; keep the wording and escapes as they are.
	/// </summary>
	public static string STR_CONNEXION_ERROR = "Impossible de contacter le serveur. Vérifiez votre connexion et relancez l'application."; 
	public static string STR_NO_LOCATION = "Veuillez activer la localisation sur votre téléphone, et relancer l'application"; 
	public static string STR_NO_LOCATION_FOR_DRIVES = "Votre localisation semble désactivée. Pour jouer et afficher votre Drive dans la liste, veuillez activer la localisation et relancer l'application."; 
	public static string STR_NEW_COORDS = "Les pingouins ont été déplacés\u00A0!"; 

	/// <summary>
	/// The &lt;size=30&gt; tag is Unity rich text and only renders in text components with rich
	/// text enabled.
	/// </summary>
	public static string STR_LAUNCH_GAME = "<size=30>Trouvez les pingouins !</size>\n\n Attrape-nous si tu peux !";
	public static string STR_COLLECTIBLE_NEAR = "Le pingouin est tout proche !\n Regardez autour de vous avec votre téléphone et touchez-le pour le récupérer"; 
	public static string STR_PENGUIN_RUN_AWAY = "Oh non, le pingouin s'est enfui !\n Retrouvez le vite !"; 
	public static string STR_PENGUIN_NOT_AVAILABLE = "Tu as déjà attrapé le pingouin de ce jour. Reviens demain pour un nouveau défi !"; 
	public static string STR_PENGUIN_NO_MORE_AVAILABLE = "La période de jeu est terminée. Tu peux continuer à jouer via le mode entraînement !"; 


	/// <summary>
	/// Penguin dialogue lines numbered 1 to 24, kept as separate fields rather than a list.
	/// </summary>
	public static string PENGUIN_MESSAGE_1 = "Hey bienvenue ! Reviens demain pour un nouveau défi ! Plus tu joues, plus tu as de chances de gagner le gros lot ! Et chaque jour, un carte cadeau est à gagner !";

	public static string PENGUIN_MESSAGE_2 = "Pssssst, j’ai cru voir que chez Lanmerio Drive, y’avait un sacré stock de chocolats de Noël !";
	public static string PENGUIN_MESSAGE_3 = "Un peu plus j’attrapais un coup de froid ! J’ai eu chaud !"; 
	public static string PENGUIN_MESSAGE_4 = "J’ai au moins 2 igloos de retard, j’ai dû aller décorer le sapin Lanmerio Drive, d’ailleurs il reste de la déco à mettre, tu viens m’aider ?"; 
	public static string PENGUIN_MESSAGE_5 = "ça gliiiiisse ! Merci de m’avoir stoppé ! Sans toi c’était l’iceberg assuré !"; 
	public static string PENGUIN_MESSAGE_6 = "Alors là, tu m’épates, j’étais pourtant sûr de pouvoir t’échapper !"; 
	public static string PENGUIN_MESSAGE_7 = "Je jure que je retournais à l’atelier du Père Noël !"; 
	public static string PENGUIN_MESSAGE_8 = "Un p’tit chocolat chaud pour célébrer ça ? C’est en ce moment sur les quais de ton Lanmerio Drive !"; 
	public static string PENGUIN_MESSAGE_9 = "Avec une luge, je t’aurais échappé à coup sûr !"; 
	public static string PENGUIN_MESSAGE_10 = "Le savais tu : Comment reconnaître un pingouin d’un manchot ? Le pingouin sait voler !"; 
	public static string PENGUIN_MESSAGE_11 = "Nom d’une banquise ! Je reviens d’Lanmerio Drive et ils ont vraiment pensé à tout pour les fêtes !"; 
	public static string PENGUIN_MESSAGE_12 = "Moi, c’est zip le pingouin, on m’appelle comme ça parce qu’un jour j’étais sur la banquise et ZIP !"; 

	public static string PENGUIN_MESSAGE_13 = "Il fait un froid d’humain ici, on est mieux à l’atelier !";
	public static string PENGUIN_MESSAGE_14 = "J’ai une blague : Un monsieur trouve un pingouin dans la rue et l'amène au commissariat:\n-Qu'est-ce que je peux en faire ? demande-t-il au commissaire.\n-Emmenez-le au zoo, répond ce dernier\nQuelques jours plus tard, il rencontre le même monsieur avec le pingouin.\n-Mais je vous avais dit de l'emmener au zoo!\n-Oui, c'est ce que j'ai fait. Il était très content, et aujourd'hui, nous allons au cinéma !"; 
	public static string PENGUIN_MESSAGE_15 = "Je me présente, pomdepin, je conçois des boules de noël en pomme de pin ! cliques ici pour découvrir les modèles : Lien"; 
	public static string PENGUIN_MESSAGE_16 = "Hey, j’ai découvert une super recette, et c’est moi le modèle ! C’est ici :"; 
	public static string PENGUIN_MESSAGE_17 = "J-7, ohlalala, j’en ai les plumes qui qui s'hérissent"; 
	public static string PENGUIN_MESSAGE_18 = "Moi c’est Perle et j’adore les huitres, c’est d’ailleurs le moment de les commander chez Lanmerio Drive !"; 
	public static string PENGUIN_MESSAGE_19 = "Tu connais le cocktail de Noël ? il te faut : 4 oranges, 2 pomelos, 8 clémentines,\u20283 cuillère(s) à soupe de miel liquide et 4 feuilles de menthe fraîche, on presse tout, on rajoute le miel et la menthe finement cisaillé, et hop, revigorant comme boisson !"; 
	public static string PENGUIN_MESSAGE_20 = "Ca y est, ma lettre au Père Noël est prête : une paire de patins à glace, des moufles et un bonnet"; 
	public static string PENGUIN_MESSAGE_21 = "Pas de prise de bec entre nous à 3 jours du réveillon !"; 
	public static string PENGUIN_MESSAGE_22 = "Bon, tu m’as eu, maintenant on fait quoi ? Un apéro ça te dis ? Tu prends ce qu’il faut chez Lanmerio Drive ?"; 
	public static string PENGUIN_MESSAGE_23 = "Il ne me reste plus qu’un chocolat dans mon calendrier de l’avent, et toi ?"; 
	public static string PENGUIN_MESSAGE_24 = "J’ai mis mon plus beau costume pour ce soir, mais j’avoue ce n’était pas compliqué !"; 

	public static string STR_TRY_END = "Bravo ! Vous avez retrouvé les 5 Joli’Gumes.\n\n\tDevenez client Lanmerio Drive et tentez de gagner l’un des lots mis en jeu.\n\n\tA gagner :\n\t1 voyage, 1 smartphone,\n\tdes cartes cadeaux\n\tet plein d’autres surprises !";
	public static string STR_TRIO_A = "Découvrez le trio mystère de Joli’Gumes et participez au tirage au sort pour tenter de gagner un lot supplémentaire.";
	public static string STR_TRIO_B =  "Choisissez 3 Joli'gumes parmi les 5.\n\n Si vous avez le trio gagnant vous pourrez peut être gagner par tirage un voyage ou un iPhone 7";
	public static string STR_THREE =  "Vous devez sélectionner trois Joli'Gumes pour continuer."; 
	public static string STR_TRIO_OK = "Merci pour votre participation !\n\nLes gagnants seront annoncés sur la page Facebook Lanmerio Drive le 11 Août ! Rejoignez nous si vous n'êtes pas encore fan !"; 
	public static string STR_PROBLEM_ORDER_NUMBER = "Il semble y avoir un problème avec votre numéro de commande. Veuillez relancer l'application"; 

	public static string STR_ENTER_CODE = "Demandez à votre livreur de taper le code pour confirmer la réception de votre cadeau.";
	public static string STR_WRONG_CODE = "Code incorrect.";

	public static List<string> prizesList = new List<string>(){"LOST", "CUP", "CHECK75", "TRAVEL", "IPHONE"};
	/// <summary>
	/// Static initializers run in declaration order, so DEBUG_URL is already set when this runs;
	/// changing DEBUG_URL later at runtime does not change baseURL.
	/// </summary>
	public static string baseURL = DEBUG_URL ? "http://172.16.1.139:3021/api/v2/" : "https://game-server.example:3021/api/v2/";
	/// <summary>
	/// GetPosition overwrites this field's lat and lng on each call.
	/// </summary>
	private static Coordinate coordinates = new Coordinate();

    public static UNDAlertBox ShowAlert(string message)
    {
        return ShowAlert(message, null);
    }

    public static UNDAlertBox ShowAlert(string message, UNDAlertBox.Callback callback)
	{
		// GameObject.Find only finds active objects; if "AlertBox" is missing or inactive, Find
		// returns null and the GetComponent call throws.
		UNDAlertBox alertBox = GameObject.Find ("AlertBox").GetComponent<UNDAlertBox> ();
		alertBox.ShowAlert (message, callback);
		return alertBox;
	}

	public static UNDStateManager GetGameManager()
	{
		// The sound manager is fetched from this same tagged object, while the music manager is
		// found by the name "SoundController".
		return GameObject.FindGameObjectWithTag ("GameController").GetComponent<UNDStateManager> ();
	}

	public static UNDSoundManager GetSoundManager()
	{
		return GameObject.FindGameObjectWithTag ("GameController").GetComponent<UNDSoundManager> ();	
	}

	public static UNDMusicManager GetMusicManager()
	{
		return GameObject.Find ("SoundController").GetComponent<UNDMusicManager> ();	
	}

	public static Coordinate GetPosition()
	{
		// lastData is the most recent fix from Unity's location service, so the result only means
		// something after the service has started and reported data.
		coordinates.lat = Input.location.lastData.latitude;
		coordinates.lng = Input.location.lastData.longitude;

		return coordinates;
	}

	// Converts degrees into radians
	private static float Deg2rad(float deg) {
		// Worked example: 180 degrees gives π, about 3.1416 radians; the math is done in float.
		return	(float)(deg * (Mathf.PI / 180.0));	
	}

	// Returns the m/deg lat/lng at the given latitude
	public LatLngLen MetersForLatitude(float lat) {
		// see http://en.wikipedia.org/wiki/Latitude#Length_of_a_degree_of_latitude

		// convert latitude to radians
		lat = Deg2rad(lat);
		// set up the terms of the equation
		double m1 = 111132.92;			// latitude calculation term 1
		double m2 = -559.82;			// latitude calculation term 2
		double m3 = 1.175;				// latitude calculation term 3
		double m4 = -0.0023;				// latitude calculation term 4
		double p1 = 111412.84;			// longitude calculation term 1
		double p2 = -93.5;				// longitude calculation term 2
		double p3 = 0.118;				// longitude calculation term 3

		// calculate the length of a degree of latitude and longitude in meters
		double latlen = m1 + (m2 * Mathf.Cos(2 * lat)) + (m3 * Mathf.Cos(4 * lat)) +
			(m4 * Mathf.Cos(6 * lat));
		// Unlike its neighbours, MetersForLatitude is an instance method. At latitude 0 every
		// cosine is 1, so latlen = 111132.92 - 559.82 + 1.175 - 0.0023 ≈ 110574.27 m and lnglen =
		// 111412.84 - 93.5 + 0.118 ≈ 111319.46 m.
		double lnglen = (p1 * Mathf.Cos(lat)) + (p2 * Mathf.Cos(3 * lat)) +
			(p3 * Mathf.Cos(5 * lat));
		LatLngLen result = new LatLngLen ();
		result.latlen = latlen;
		result.lnglen = lnglen;
		return result;
	}


	public static float GetDistanceBetween2Coords(Coordinate coordA, Coordinate coordB)
	{
		// Haversine formula on a sphere; inputs are cast to float, so precision is about seven
		// significant digits.
		float lat1 = (float)coordA.lat;
		float lon1 = (float) coordA.lng;
		float lat2 = (float) coordB.lat;
		float lon2 = (float)coordB.lng;

		int R = 6371; // Radius of the earth in km
		float dLat = Deg2rad(lat2-lat1);
		float dLon = Deg2rad(lon2-lon1); 
		float a = 
			Mathf.Sin(dLat/2) * Mathf.Sin(dLat/2) +
			Mathf.Cos(Deg2rad(lat1)) * Mathf.Cos(Deg2rad(lat2)) * 
			Mathf.Sin(dLon/2) * Mathf.Sin(dLon/2)
			; 
		float c = 2 * Mathf.Atan2(Mathf.Sqrt(a), Mathf.Sqrt(1-a)); 
		// Result is in kilometres. Worked example: points one degree of latitude apart give dLat ≈
		// 0.01745 rad, c ≈ 0.01745 and d ≈ 6371 × 0.01745 ≈ 111.2 km.
		float d = R * c; // Distance in km
		return d;


	}


    static double cosDeg(double x)
    {
        return Math.Cos(x * Math.PI / 180.0);
    }

    /// <summary>
    /// Flat-earth approximation that treats 40,000,000 m as the Earth's circumference and returns
    /// metres, not kilometres.
    /// </summary>
    public static double DistancePythagoras(Coordinate coordA, Coordinate coordB)
    {
        double angleA = (coordA.lat + coordB.lat) / 2.0;
        if (angleA < 0) angleA = -angleA;
        // Shrinks the length of a degree of longitude by the cosine of the mean latitude. At 45°,
        // 40,000,000 × 0.7071 ≈ 28,284,271 m, so 0.001° of longitude gives about 78.6 m.
        double latitudeLength = 40000000.0 * cosDeg(angleA);

        double longDistance = (coordA.lng - coordB.lng) * latitudeLength / 360.0;
        if (longDistance < 0) longDistance = -longDistance;

        // Uses 40000000 / 360 ≈ 111111 m per degree of latitude.
        double latDistance = (40000000.0 * (coordA.lat - coordB.lat)) / 360.0;

        // The latitude difference may be negative, but squaring removes the sign.
        double resultDistance = Math.Sqrt(Math.Pow(longDistance, 2) + Math.Pow(latDistance, 2));

        return resultDistance;
    }

    /// <summary>
    /// Law of cosines on squared planar distances gives the angle at p1 between p0 and p2, in
    /// radians. If p1 coincides with p0 or p2, both numerator and denominator are 0 and the result
    /// is NaN.
    /// </summary>
    static double FindAngle(Coordinate p0, Coordinate p1, Coordinate p2)
    {
        double num1 = (Math.Pow(p1.lng - p0.lng, 2) + Math.Pow(p1.lat - p0.lat, 2));
        double num2 = (Math.Pow(p1.lng - p2.lng, 2) + Math.Pow(p1.lat - p2.lat, 2));
        double num3 = (Math.Pow(p2.lng - p0.lng, 2) + Math.Pow(p2.lat - p0.lat, 2));

        return Math.Acos((num2 + num1 - num3) / (Math.Sqrt(4 * num2 * num1)));
    }
    /// <summary>
    /// Initial great-circle bearing from coord1 to coord2, in degrees clockwise from north.
    /// </summary>
    public static double AngleFromCoordinate(Coordinate coord1, Coordinate coord2)
{
        double lat1 = coord1.lat * Mathf.Deg2Rad;
        double long1 = coord1.lng * Mathf.Deg2Rad;
        double lat2 = coord2.lat * Mathf.Deg2Rad;
        double long2 = coord2.lng * Mathf.Deg2Rad;

        double dLon = (long2 - long1);

        double y = Math.Sin(dLon) * Math.Cos(lat2);
        double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);

        // Atan2 returns a value in (-π, π]. For a point due east on the equator, y = sin(dLon) and
        // x = 0, which gives 90°.
        double brng = Math.Atan2(y, x);

        brng = brng * Mathf.Rad2Deg;
        // Maps (-180, 180] onto [0, 360): for example -90 becomes 270, while 90 stays 90.
        brng = (brng + 360) % 360;

        return brng;
    }

    public static bool IsOrderNumberValid()
	{
		string orderNumber = DataManager.GetOrderNumber ();
		// Only null and "" are rejected, so a string of spaces counts as valid.
		if (orderNumber == null || orderNumber.Equals (""))
			return false;


		return true;

	}



}
