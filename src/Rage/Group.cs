using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rage
{
	/// <summary>
	/// Managed object representation of a group inside the game world. This class cannot be inherited.
	/// </summary>
	/// <remarks>
	/// Do not attempt to convert a returned <see cref="T:Rage.PoolHandle" /> wrapper for use in this class, it is not intended to be used with this class. This conversion works for all items derived from <see cref="T:Rage.Entity" />.
	/// </remarks>
	public sealed class Group : IHandleable
	{
		/// <summary>
		/// Creates a new <see cref="T:Rage.Group" /> with the specified leader.
		/// </summary>
		/// <param name="leader">The <see cref="T:Rage.Ped" /> to lead the new group.</param>
		public Group(Ped leader)
		{
			// The handle is taken first, but the group joins the pool only as the last step. If
			// leader is null the throw comes before Add, so the pool never holds a half-built
			// group.
			Handle = Game.EntityPoolProvider.NewHandle();
			Leader = leader ?? throw new ArgumentNullException(nameof(leader));
			// Formation gets this group before the group is registered. Leader has already been
			// set by then.
			Formation = new GroupFormation(this);
			// From here on IsValid is true, because the pool entry is this very instance.
			Game.EntityPoolProvider.Add(Handle, this);
		}

		/// <summary>
		/// The most followers that a group has besides its leader.
		/// </summary>
		private const int MaximumFollowers = 7;

		/// <summary>
		/// Followers are kept apart from Leader, so the leader never takes one of the
		/// MaximumFollowers slots.
		/// </summary>
		private readonly System.Collections.Generic.List<Ped> _Followers = new System.Collections.Generic.List<Ped>();

		/// <summary>
		/// Gets the seat in a vehicle that each member takes, where one was set.
		/// </summary>
		internal System.Collections.Generic.Dictionary<Ped, int> VehicleSeats { get; } = new System.Collections.Generic.Dictionary<Ped, int>();

		/// <summary>
		/// This sets only the handle. Leader and Formation stay null, and nothing is added to the
		/// pool here.
		/// </summary>
		internal Group(PoolHandle handle)
		{
			Handle = handle;
		}

		/// <summary>
		/// Gets the <see cref="T:Rage.PoolHandle" /> of this group.
		/// </summary>
		/// <value>A <see cref="T:Rage.PoolHandle" /> that identifies this <see cref="T:Rage.Group" />.</value>
		public PoolHandle Handle
		{
			get;
		}

		/// <summary>
		/// Gets or sets the <see cref="T:Rage.Group" />'s leader.
		/// </summary>
		public Ped Leader
		{
			get;
			// If the new leader was a follower, the old leader takes its slot, so the group keeps
			// both peds. While the field is still null, as in the constructor, nothing is swapped.
			set { int follower = field is null ? -1 : _Followers.IndexOf(value); if (follower >= 0) _Followers[follower] = field; field = value; }
		}

		/// <summary>
		/// Gets the members of this group, including the <see cref="P:Rage.Group.Leader" />.
		/// </summary>
		/// <value>An <see cref="T:System.Array" /> of <see cref="T:Rage.Ped" />s containing all the group's members</value>
		/// <remarks>The returned <see cref="T:System.Array" /> is not a reference to group data.</remarks>
		public Ped[] Members
		{
			// The leader always comes first. Peds that no longer exist are left out, so Count can
			// be less than one plus the stored followers.
			get => new[] { Leader }.Concat(_Followers).Where(member => member.Exists()).ToArray();
		}

		/// <summary>
		/// Gets the number of members in the group including the <see cref="P:Rage.Group.Leader" />.
		/// </summary>
		public int Count
		{
			get => Members.Length;
		}

		/// <summary>
		/// Gets this <see cref="T:Rage.Group" />'s currently assigned <see cref="T:Rage.GroupFormation" />.
		/// </summary>
		public GroupFormation Formation
		{
			get;
		}

		/// <summary>
		/// Sets the distance at which group members will leave the group if they are farther away from the <see cref="P:Rage.Group.Leader" />, -1.0f is disabled and members will never leave group independently.
		/// </summary>
		/// <exception cref="T:System.ArgumentOutOfRangeException">Thrown if value is not valid.</exception>
		public float DissolveDistance
		{
			// Only −1 and values of zero or more are accepted. For example, −0.5 throws, and so
			// does NaN, since it fails both comparisons.
			set => _DissolveDistance = value >= 0f || value == -1f ? value : throw new ArgumentOutOfRangeException(nameof(value), value, "The distance is -1 (disabled) or not negative.");
			internal get => _DissolveDistance;
		}

		private float _DissolveDistance = -1f;

		/// <summary>
		/// Gets whether a <see cref="T:Rage.Ped" /> is a member of this <see cref="T:Rage.Group" />.
		/// </summary>
		/// <param name="ped">The <see cref="T:Rage.Ped" /> to test.</param>
		/// <returns>True if the ped is a member of this <see cref="T:Rage.Group" />.</returns>
		/// <exception cref="T:System.ArgumentNullException">Thrown if ped is null.</exception>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMember(Ped ped)
		{
			return Array.Exists(Members, member => member == (ped ?? throw new ArgumentNullException(nameof(ped))));
		}

		/// <summary>
		/// Sets the <see cref="T:Rage.Ped" /> to be part of this <see cref="T:Rage.Group" />.
		/// </summary>
		/// <param name="ped">The <see cref="T:Rage.Ped" /> to join this <see cref="T:Rage.Group" />.</param>
		/// <exception cref="T:System.ArgumentNullException">Thrown if ped is null.</exception>
		/// <exception cref="T:System.InvalidOperationException">Thrown if the group has either no member or too many members or if ped is already a member.</exception>
		public void AddMember(Ped ped)
		{
			// The limit counts every stored follower, including ones that no longer exist and that
			// Members leaves out. With 7 stored, an eighth always throws.
			if (IsMember(ped) || !Leader.Exists() || _Followers.Count >= MaximumFollowers)
				throw new InvalidOperationException($"{ped} cannot join: it is a member already, or the group has no leader or is full.");

			// A ped belongs to at most one group, so it leaves any other group first. This runs
			// only after the checks pass, so a failed join leaves the old group as it was.
			Array.Find(World.GetAllGroups(), group => group != this && group.IsMember(ped))?.RemoveMember(ped);
			_Followers.Add(ped);
		}

		/// <summary>
		/// Removes the <see cref="T:Rage.Ped" /> from being part of this <see cref="T:Rage.Group" />.
		/// </summary>
		/// <param name="ped">The <see cref="T:Rage.Ped" /> to remove.</param>
		/// <exception cref="T:System.ArgumentNullException">Thrown if ped is null.</exception>
		public void RemoveMember(Ped ped)
		{
			// Every copy of the ped is removed, not just the first. Passing the leader changes
			// nothing, since Leader is not in the followers list.
			_Followers.RemoveAll(member => member == (ped ?? throw new ArgumentNullException(nameof(ped))));
			// The ped's seat entry goes with it, so a ped that joins again starts without a seat.
			VehicleSeats.Remove(ped);
		}

		/// <summary>
		/// Sets seat index a to a member.
		/// </summary>
		/// <param name="member">Ped</param>
		/// <param name="index">ordinal value of seat</param> 
		public void SetPedMemberVehicleSeatIndex(Ped member, int index)
		{
			// A later call overwrites the earlier seat. The ped need not be a member, and two
			// members may be given the same index.
			VehicleSeats[member] = index;
		}

		/// <summary>
		/// Deletes this <see cref="T:Rage.Group" />.
		/// </summary>
		/// <exception cref="T:System.InvalidOperationException">Thrown if <see cref="P:Rage.Group.Handle" /> is invalid.</exception>
		public void Delete()
		{
			if (!IsValid()) throw new InvalidOperationException("The group's handle is not valid.");
			// The group leaves the pool before the list is cleared, and IsValid is false from then
			// on. Leader and VehicleSeats are kept.
			Game.EntityPoolProvider.Remove(Handle);
			_Followers.Clear();
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:Rage.IHandleable" /> instance is a <see cref="T:Rage.Group" /> and has the same value.
		/// </summary>
		/// <param name="obj">The <see cref="T:Rage.IHandleable" /> to compare with.</param>
		/// <returns>True if they represent the same <see cref="T:Rage.Group" />.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(IHandleable obj)
		{
			return obj is Group group && Equals(group);
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:Rage.Group" /> instance has the same value.
		/// </summary>
		/// <param name="obj">The <see cref="T:Rage.Group" /> to compare with.</param>
		/// <returns>True if they are the same <see cref="T:Rage.Group" />.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(Group obj)
		{
			// Groups compare by handle alone, so two instances with one handle are equal even when
			// only one is in the pool.
			return obj is not null && obj.Handle == Handle;
		}

		/// <summary>
		/// Compares two <see cref="T:Rage.Group" />s to determine if they are the same <see cref="T:Rage.Group" />.
		/// </summary>
		/// <param name="left">A <see cref="T:Rage.Group" /> to test for equality.</param>
		/// <param name="right">Another <see cref="T:Rage.Group" /> to test for equality.</param>
		/// <returns>True if the groups are the same.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(Group left, Group right)
		{
			// Two nulls are equal. A null left side never calls Equals, so it cannot throw.
			return left is null ? right is null : left.Equals(right);
		}

		/// <summary>
		/// Compares two <see cref="T:Rage.Group" />s to determine if they are different.
		/// </summary>
		/// <param name="left">A <see cref="T:Rage.Group" /> to test for equality.</param>
		/// <param name="right">Another <see cref="T:Rage.Group" /> to test for equality.</param>
		/// <returns>True if the groups are different.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(Group left, Group right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Checks whether is valid.
		/// </summary>
		/// <returns>True if the entity is valid.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsValid()
		{
			// Comparing as object makes this a reference check. Another Group with the same handle
			// does not count as valid.
			return Game.EntityPoolProvider.Get(Handle) == (object)this;
		}

		/// <summary>
		/// Determines if this <see cref="T:Rage.Group" /> is valid.
		/// </summary>
		/// <param name="value">The <see cref="T:Rage.Group" /> to test for validity.</param>
		/// <returns>True if the entity is valid.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static implicit operator bool(Group value)
		{
			return value.Exists();
		}
	}
}
