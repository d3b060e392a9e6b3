namespace Rage
{
	/// <summary>
	/// An enumeration containing the game's achievements.
	/// </summary>
	public enum Achievement : int
	{
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		WelcomeToLosSantos = 43,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AFriendshipResurrected = 40,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AFairDaysPay = 41,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		TheMomentOfTruth = 46,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ToLiveOrDieInLosSantos = 47,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		DiamondHard = 44,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Subversive = 45,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Blitzed = 34,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		SmallTown = 35,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		BigJob = 35,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		TheGovernmentGimps = 32,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		TheBigOne = 33,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		SolidGoldBaby = 38,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		CareerCriminal = 39,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		SanAndreasSightseer = 36,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AllsFareInLoveAndWar = 37,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		TPIndustriesArmsRace = 58,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		MultiDisciplined = 59,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		FromBeyondTheStars = 56,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AMystery = 57,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Solved = 57,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		WasteManagement = 62,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		RedMist = 63,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ShowOff = 60,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Kifflom = 61,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ThreeManArmy = 50,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		OutOfYourDepth = 51,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AltruistAcolyte = 48,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ALotOfCheddar = 49,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		TradingPureAlpha = 54,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		PimpMySidearm = 55,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		WantedAliveOrAlive = 52,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		LosSantosCustoms = 53,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		CloseShave = 10,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		OffThePlane = 11,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ThreeBitGangster = 8,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		MakingMoves = 9,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AboveTheLaw = 14,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		NumeroUno = 15,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		TheMidnightClub = 12,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		UnnaturalSelection = 13,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		BackseatDriver = 2,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		RunLikeTheWind = 3,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		CleanSweep = 0,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Decorated = 1,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		StickUpKid = 6,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		EnjoyYourStay = 7,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		CrewCut = 4,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		FullRefund = 5,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		DiallingDigits = 26,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AmericanDream = 27,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ANewPerspective = 24,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		BePrepared = 25,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		InTheNameOfScience = 30,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		DeadPresidents = 31,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ParoleDay = 28,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		ShotCaller = 29,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		FourWay = 18,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		LiveALittle = 19,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		CantTouchThis = 16,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Mastermind = 17,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		VinewoodVisionary = 22,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Majestic = 23,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		HumansOfLosSantos = 20,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		FirstTimeDirector = 21,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		AnimalLover = 106,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		EnsemblePiece = 107,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		CultMovie = 104,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		LocationScout = 105,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		MethodActor = 110,
		/// <summary>
		/// An achievement reserved for use by the game. Unearnable.
		/// </summary>
		Cryptozoologist = 111,
	}
}
