// Stands in for the game: its list of models (a few peds, vehicles, objects and weapons) with their sizes and traits,
// and its streets. The game knows each model by the joaat hash of its name; the hook computes that hash.
namespace GTA5
{
	public enum ModelKind
	{
		Ped,
		Vehicle,
		Object,
		Weapon,
	}

	public sealed class ModelInfo
	{
		public ModelInfo(string name, ModelKind kind, float width, float length, float height, string traits = "", int seats = 0, float topSpeed = 0f)
		{
			Name = name;
			Kind = kind;
			Width = width;
			Length = length;
			Height = height;
			Traits = " " + traits + " ";
			Seats = seats;
			TopSpeed = topSpeed;
		}

		public string Name { get; }

		public ModelKind Kind { get; }

		public float Width { get; }

		public float Length { get; }

		public float Height { get; }

		/// <summary>
		/// Words that describe the model: human, animal, male, female, police; car, bike, boat, plane, heli, train,
		/// bicycle, quad, ambulance, firetruck, siren; and a vehicle's class, such as Super or Emergency.
		/// </summary>
		public string Traits { get; }

		/// <summary>
		/// A vehicle's seats, the driver's included.
		/// </summary>
		public int Seats { get; }

		/// <summary>
		/// A vehicle's top speed in meters a second.
		/// </summary>
		public float TopSpeed { get; }

		public bool Has(string trait) => Traits.Contains(" " + trait + " ");
	}

	public static class ModelList
	{
		public static readonly ModelInfo[] Models =
		{
			new ModelInfo("player_zero", ModelKind.Ped, 0.6f, 0.4f, 1.8f, "human male"),
			new ModelInfo("a_m_y_business_01", ModelKind.Ped, 0.6f, 0.4f, 1.8f, "human male"),
			new ModelInfo("a_f_y_tourist_01", ModelKind.Ped, 0.6f, 0.4f, 1.7f, "human female"),
			new ModelInfo("s_m_y_cop_01", ModelKind.Ped, 0.6f, 0.4f, 1.8f, "human male police"),
			new ModelInfo("a_c_chop", ModelKind.Ped, 0.4f, 0.9f, 0.7f, "animal male"),
			new ModelInfo("adder", ModelKind.Vehicle, 2.1f, 4.5f, 1.2f, "car Super", 2, 60f),
			new ModelInfo("police", ModelKind.Vehicle, 2.0f, 5.0f, 1.5f, "car police siren Emergency", 4, 50f),
			new ModelInfo("ambulance", ModelKind.Vehicle, 2.4f, 6.6f, 2.8f, "car ambulance siren Emergency", 4, 40f),
			new ModelInfo("firetruk", ModelKind.Vehicle, 2.6f, 9.0f, 3.2f, "car firetruck siren Emergency", 4, 35f),
			new ModelInfo("bati", ModelKind.Vehicle, 0.8f, 2.1f, 1.2f, "bike Motorcycle", 2, 55f),
			new ModelInfo("bmx", ModelKind.Vehicle, 0.6f, 1.7f, 1.1f, "bicycle Cycle", 1, 12f),
			new ModelInfo("blazer", ModelKind.Vehicle, 1.3f, 2.0f, 1.2f, "quad OffRoad", 1, 35f),
			new ModelInfo("squalo", ModelKind.Vehicle, 2.6f, 8.0f, 2.2f, "boat Boat", 4, 30f),
			new ModelInfo("buzzard", ModelKind.Vehicle, 2.8f, 13.0f, 3.5f, "heli Helicopter", 4, 70f),
			new ModelInfo("duster", ModelKind.Vehicle, 11.0f, 8.0f, 3.0f, "plane Plane", 2, 60f),
			new ModelInfo("freight", ModelKind.Vehicle, 3.0f, 18.0f, 4.5f, "train Rail", 1, 30f),
			new ModelInfo("prop_bench_01a", ModelKind.Object, 1.8f, 0.6f, 0.9f),
			new ModelInfo("prop_roadcone01a", ModelKind.Object, 0.4f, 0.4f, 0.7f),
			new ModelInfo("weapon_pistol", ModelKind.Weapon, 0.1f, 0.2f, 0.1f),
			new ModelInfo("weapon_carbinerifle", ModelKind.Weapon, 0.1f, 0.9f, 0.2f),
		};

		public const string PlayerModel = "player_zero";

		/// <summary>
		/// The streets: each a name and the rectangle it covers, min X, min Y, max X, max Y.
		/// </summary>
		public static readonly (string Name, float[] Area)[] Streets =
		{
			("Vespucci Boulevard", new[] { -400f, -900f, 400f, -800f }),
			("Power Street", new[] { -200f, -1200f, -100f, -900f }),
			("Alta Street", new[] { 100f, -1200f, 200f, -900f }),
		};

		/// <summary>
		/// The weapons' magazine sizes and the most ammo a ped carries, by weapon name.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<string, (short MagazineSize, short MaximumAmmo)> Weapons = new System.Collections.Generic.Dictionary<string, (short, short)>
		{
			["weapon_pistol"] = (12, 250),
			["weapon_carbinerifle"] = (30, 9999),
		};

		/// <summary>
		/// The animation dictionaries, each with its animations and their lengths in seconds, and the movement clip sets.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, float>> Animations = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, float>>
		{
			["amb@world_human_smoking@male@male_a@base"] = new System.Collections.Generic.Dictionary<string, float> { ["base"] = 4.5f },
			["random@arrests"] = new System.Collections.Generic.Dictionary<string, float> { ["idle_2_hands_up"] = 2.0f, ["kneeling_arrest_idle"] = 6.0f },
			["missfbi3_party_d"] = new System.Collections.Generic.Dictionary<string, float> { ["stand_talk_loop_a_male1"] = 8.0f },
		};

		public static readonly string[] MovementClipSets = { "move_m@drunk@verydrunk", "move_m@business@a", "move_f@sexy@a" };

		/// <summary>
		/// How many peds, vehicles and objects the game's pools hold.
		/// </summary>
		public const int PedCapacity = 256, VehicleCapacity = 300, ObjectCapacity = 2300;
	}
}
