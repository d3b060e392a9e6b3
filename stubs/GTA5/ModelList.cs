// Stands in for the game: its list of models (a few peds, vehicles, objects and weapons).
// The game knows each model by the joaat hash of its name; the hook computes that hash.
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
		public ModelInfo(string name, ModelKind kind, float width, float length, float height)
		{
			Name = name;
			Kind = kind;
			Width = width;
			Length = length;
			Height = height;
		}

		public string Name { get; }

		public ModelKind Kind { get; }

		public float Width { get; }

		public float Length { get; }

		public float Height { get; }
	}

	public static class ModelList
	{
		public static readonly ModelInfo[] Models =
		{
			new ModelInfo("player_zero", ModelKind.Ped, 0.6f, 0.4f, 1.8f),
			new ModelInfo("a_m_y_business_01", ModelKind.Ped, 0.6f, 0.4f, 1.8f),
			new ModelInfo("a_f_y_tourist_01", ModelKind.Ped, 0.6f, 0.4f, 1.7f),
			new ModelInfo("s_m_y_cop_01", ModelKind.Ped, 0.6f, 0.4f, 1.8f),
			new ModelInfo("a_c_chop", ModelKind.Ped, 0.4f, 0.9f, 0.7f),
			new ModelInfo("adder", ModelKind.Vehicle, 2.1f, 4.5f, 1.2f),
			new ModelInfo("police", ModelKind.Vehicle, 2.0f, 5.0f, 1.5f),
			new ModelInfo("bati", ModelKind.Vehicle, 0.8f, 2.1f, 1.2f),
			new ModelInfo("buzzard", ModelKind.Vehicle, 2.8f, 13.0f, 3.5f),
			new ModelInfo("prop_bench_01a", ModelKind.Object, 1.8f, 0.6f, 0.9f),
			new ModelInfo("prop_roadcone01a", ModelKind.Object, 0.4f, 0.4f, 0.7f),
			new ModelInfo("weapon_pistol", ModelKind.Weapon, 0.1f, 0.2f, 0.1f),
			new ModelInfo("weapon_carbinerifle", ModelKind.Weapon, 0.1f, 0.9f, 0.2f),
		};

		public const string PlayerModel = "player_zero";
	}
}
