/*
 * Stores a dimension as one list per level that holds, for each position, the member covering it.
 * A member spanning n positions therefore appears n times, and positions with no member are null.
 * SetDimension resets the levels before AddMember fills them. MoveRange and RemoveMember keep each
 * member's Index equal to its first position, and lookups climb to an upper level past null.
 */
using System;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.DataView {
	/// <summary>
	/// Dimension of the table, contains members and labels
	/// </summary>
	internal class TableViewDimension {
		private List<TableViewMemberList> dimLevels = new List<TableViewMemberList>();
		private List<TableViewLabel> labels = new List<TableViewLabel>();
		private int measureLevel = -1;

		public TableViewDimension() { }

		/// <summary>
		/// Capacity only reserves room; each level stays empty until AddMember fills it.
		/// </summary>
		public void SetDimension(int levels, int indicies) {
			Clear();

			for (int i = 0; i < levels; i++) {
				dimLevels.Add(new TableViewMemberList());
				dimLevels[i].Capacity = indicies;
			}
		}

		/// <summary>
		/// Moves positions from..from+span-1, on this level and every deeper one, to sit before
		/// position `to`. Removing from the end and then inserting each at one spot keeps their
		/// order, e.g. [a,B,C,d,e] with from 1, span 2 and to 4 gives [a,d,B,C,e].
		/// </summary>
		public void MoveRange(int level, int from, int to, int span) {
			for (int l = level; l < dimLevels.Count; l++) {
				List<TableViewMember> members = new List<TableViewMember>();
				for (int i = from + span - 1; i >= from; i--) {
					members.Add(dimLevels[l][i]);
					dimLevels[l].RemoveAt(i);
				}

				int offset = 0;
				if (to > from) {
					offset = -span;
				}

				for (int i = 0; i < members.Count; i++) {
					dimLevels[l].Insert(to + offset, members[i]);
				}

				// Only the first position of each run of one member sets that member's Index.
				for (int i = 0; i < dimLevels[l].Count; i++) {
					if (dimLevels[l][i] != null) {
						if (i == 0 || dimLevels[l][i] != dimLevels[l][i - 1]) {
							dimLevels[l][i].Index = i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Pads with null up to Index, then appends SpanAlong copies; because it always appends, a
		/// member lands at its Index only if the level's count does not already exceed that Index.
		/// </summary>
		public void AddMember(TableViewMember member) {
			TableViewMemberList dimLevel = dimLevels[member.Level];
			while (dimLevel.Count <= member.Index - 1) {
				dimLevel.Add(null);
			}

			for (int index = member.Index; index < member.Index + member.SpanAlong; index++) {
				dimLevel.Add(member);
			}
		}

		/// <summary>
		/// Removes the member's positions on every level, taking one off the span of any other
		/// member found at each, then lowers by the removed span the Index of members that start
		/// after it.
		/// </summary>
		public void RemoveMember(TableViewMember member) {
			for (int i = member.Index + member.SpanAlong - 1; i >= member.Index; i--) {
				for (int j = 0; j < dimLevels.Count; j++) {
					if (dimLevels[j].Count > i) {
						if (dimLevels[j][i] != null && dimLevels[j][i] != member) {
							dimLevels[j][i].SpanAlong--;
						}
						dimLevels[j].RemoveAt(i);
					}
				}
			}

			for (int j = 0; j < dimLevels.Count; j++) {
				for (int i = member.Index; i < dimLevels[j].Count; i++) {
					if (i == 0 || dimLevels[j][i - 1] != dimLevels[j][i]) {
						if (dimLevels[j][i] != null && dimLevels[j][i].Index > member.Index) {
							dimLevels[j][i].Index -= member.SpanAlong;
						}
					}
				}
			}
		}

		public int GetLevelCount() {
			return dimLevels.Count;
		}
		public int GetIndexCount() {
			if (dimLevels.Count > 0) {
				return dimLevels[0].Count;
			}

			return 0;
		}
		public int GetMeasureLevel() {
			return measureLevel;
		}

		/// <summary>
		/// A null position resolves to the member at the same index on the nearest upper level.
		/// </summary>
		public TableViewMember GetMember(int level, int index) {
			TableViewMember member = dimLevels[level][index];
			if (member == null && level > 0) {
				return GetMember(level - 1, index);
			}

			return member;
		}
		public TableViewMember GetLeafMember(int index) {
			return GetMember(dimLevels.Count - 1, index);
		}
		public int GetLeafMembersCount() {
			if (dimLevels.Count > 0) {
				return dimLevels[dimLevels.Count - 1].Count;
			}

			return 0;
		}
		internal List<TableViewLabel> Labels {
			get {
				return labels;
			}
		}

		public void Clear() {
			Labels.Clear();
			dimLevels.Clear();
		}

		public List<TableViewMember> GetAll() {
			List<TableViewMember> list = new List<TableViewMember>();
			for (int i = 0; i < dimLevels.Count; i++) {
				for (int j = 0; j < dimLevels[i].Count; j++) {
					if (dimLevels[i][j] != null) {
						list.Add(dimLevels[i][j]);
					}
				}
			}

			return list;
		}

		/// <summary>
		/// One width per leaf position, so a spanning member's width is repeated.
		/// </summary>
		public List<int> GetLeafMembersWidth() {
			List<int> widths = new List<int>();
			for (int i = 0, n = GetLeafMembersCount(); i < n; i++) {
				widths.Add(GetLeafMember(i).Width);
			}

			return widths;
		}

		public void Dump() {
			for (int l = 0; l < dimLevels.Count; l++) {
				for (int i = 0; i < dimLevels[l].Count; i++) {
					var m = dimLevels[l][i];
				}
			}
		}

	}
}
