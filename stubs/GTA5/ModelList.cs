// Stands in for the game: its list of models (a few peds, vehicles, objects and weapons) with their sizes, traits,
// skeletons and clothing components, its ambient speeches and its streets. The game knows each model by the joaat hash of its name; the hook computes that hash.
using System;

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
		/// bicycle, quad, ambulance, firetruck, siren, big, convertible, amphibiouscar, amphibiousquad, trailerhitch, bombbay,
		/// tracks, diggerarm, forks, towarm; and a vehicle's class, such as Super or Emergency.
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

		/// <summary>
		/// The bones of the model's skeleton, a bone's index being its place here: its name, the ped bone id it answers to
		/// (0 for none) and its offset from the model's origin in meters, X to the right, Y to the front and Z up.
		/// </summary>
		public (string Name, ushort Id, float X, float Y, float Z)[] Bones => ModelList.Skeletons.TryGetValue(Kind, out var bones) ? Array.ConvertAll(bones, bone => (bone.Name, bone.Id, bone.X * Width, bone.Y * Length, bone.Z * Height)) : new (string, ushort, float, float, float)[0];

		/// <summary>
		/// A ped's clothing components, by component index: how many drawables each has, and how many textures each drawable.
		/// </summary>
		public (int Drawables, int Textures)[] Components => Kind != ModelKind.Ped ? new (int, int)[0] : Has("human") ? ModelList.HumanComponents : ModelList.AnimalComponents;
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
			new ModelInfo("freight", ModelKind.Vehicle, 3.0f, 18.0f, 4.5f, "train big Rail", 1, 30f),
			new ModelInfo("carbonizzare", ModelKind.Vehicle, 2.0f, 4.6f, 1.3f, "car convertible Sport", 2, 58f),
			new ModelInfo("stromberg", ModelKind.Vehicle, 2.0f, 4.8f, 1.3f, "car amphibiouscar SportClassic", 2, 52f),
			new ModelInfo("blazer5", ModelKind.Vehicle, 1.4f, 2.2f, 1.3f, "quad amphibiousquad OffRoad", 1, 30f),
			new ModelInfo("phantom", ModelKind.Vehicle, 2.6f, 8.0f, 3.6f, "car big trailerhitch Commercial", 2, 40f),
			new ModelInfo("towtruck", ModelKind.Vehicle, 2.5f, 7.5f, 3.0f, "car big towarm Utility", 2, 40f),
			new ModelInfo("forklift", ModelKind.Vehicle, 1.2f, 2.4f, 2.2f, "car forks Utility", 1, 8f),
			new ModelInfo("bulldozer", ModelKind.Vehicle, 3.2f, 7.0f, 3.6f, "car big diggerarm Industrial", 1, 10f),
			new ModelInfo("rhino", ModelKind.Vehicle, 3.6f, 9.0f, 3.0f, "car big tracks Military", 1, 20f),
			new ModelInfo("cuban800", ModelKind.Vehicle, 13.0f, 9.5f, 3.3f, "plane bombbay Plane", 2, 65f),
			new ModelInfo("prop_bench_01a", ModelKind.Object, 1.8f, 0.6f, 0.9f),
			new ModelInfo("prop_roadcone01a", ModelKind.Object, 0.4f, 0.4f, 0.7f),
			new ModelInfo("weapon_pistol", ModelKind.Weapon, 0.1f, 0.2f, 0.1f),
			new ModelInfo("weapon_carbinerifle", ModelKind.Weapon, 0.1f, 0.9f, 0.2f),
		};

		public const string PlayerModel = "player_zero";

		/// <summary>
		/// The skeletons, by kind of model: each bone's name, the ped bone id it answers to and its offset from the model's
		/// origin as parts of the model's width, length and height.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<ModelKind, (string Name, ushort Id, float X, float Y, float Z)[]> Skeletons = new System.Collections.Generic.Dictionary<ModelKind, (string, ushort, float, float, float)[]>
		{
			[ModelKind.Ped] = new (string, ushort, float, float, float)[]
			{
				("SKEL_ROOT", 0, 0f, 0f, 0f), ("SKEL_Pelvis", 11816, 0f, 0f, 0.05f), ("SKEL_Spine3", 24818, 0f, 0f, 0.25f), ("SKEL_Head", 31086, 0f, 0.05f, 0.42f),
				("SKEL_L_Hand", 18905, -0.45f, 0.1f, 0f), ("SKEL_R_Hand", 57005, 0.45f, 0.1f, 0f), ("SKEL_L_Foot", 14201, -0.2f, 0.1f, -0.48f), ("SKEL_R_Foot", 52301, 0.2f, 0.1f, -0.48f),
			},
			[ModelKind.Vehicle] = new (string, ushort, float, float, float)[]
			{
				("chassis", 0, 0f, 0f, 0f), ("door_dside_f", 0, -0.5f, 0.1f, 0f), ("door_pside_f", 0, 0.5f, 0.1f, 0f), ("bonnet", 0, 0f, 0.4f, 0.2f), ("boot", 0, 0f, -0.45f, 0.2f),
				("wheel_lf", 0, -0.45f, 0.32f, -0.35f), ("wheel_rf", 0, 0.45f, 0.32f, -0.35f), ("wheel_lr", 0, -0.45f, -0.32f, -0.35f), ("wheel_rr", 0, 0.45f, -0.32f, -0.35f),
			},
		};

		/// <summary>
		/// The clothing components of human and of animal peds: how many drawables each has, and how many textures each drawable.
		/// </summary>
		public static readonly (int Drawables, int Textures)[] HumanComponents = { (3, 3), (1, 1), (4, 5), (5, 3), (4, 2), (1, 1), (3, 2), (2, 1), (3, 1), (1, 1), (1, 1), (6, 4) };

		public static readonly (int Drawables, int Textures)[] AnimalComponents = { (1, 3) };

		/// <summary>
		/// The ambient speeches that peds say, with their lengths in seconds.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<string, float> Speeches = new System.Collections.Generic.Dictionary<string, float>
		{
			["GENERIC_HI"] = 1.2f,
			["GENERIC_BYE"] = 1.0f,
			["GENERIC_THANKS"] = 1.5f,
			["GENERIC_INSULT_HIGH"] = 2.5f,
			["GENERIC_CURSE_HIGH"] = 2.0f,
		};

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
