/*
 * Holds one reversible roster change: a kind plus two parallel two-slot arrays of StaffRoster
 * tokens and TrackedItem assignments. Invert builds the opposite change, IsSameAs compares two
 * changes slot by slot, and ToString renders the kind with each non-null token.
 */
using System.Diagnostics.CodeAnalysis;

using SOLMERENRoster.Properties;

internal sealed class CommandDelta
{
	#region Components

	private StaffRoster[] m_aToken;
	private TrackedItem[] m_aAssignment;
	private ChangeKind2 m_eSort;
	#endregion

	#region Constructors
	/// <summary>
	/// The arrays are stored by reference without copying, so later writes to them show through
	/// this object; IsSameAs reads indexes 0 and 1 of both arrays, so each needs at least two
	/// elements.
	/// </summary>
	public CommandDelta(ChangeKind2 a_eSort, StaffRoster[] a_aToken, TrackedItem[] a_aAssignment)
	{
		SetKind(a_eSort);
		m_aToken = a_aToken;
		m_aAssignment = a_aAssignment;
	}
	#endregion

	#region Methods

	public ChangeKind2 GetKind()
	{
		return m_eSort;
	}
	private void SetKind(ChangeKind2 a_eSort)
	{
		m_eSort = a_eSort;
	}

	public bool IsSameAs(CommandDelta a_oOther)
	{
		if(GetKind() == a_oOther.GetKind())
		{
			// Slots are compared with ==, so two deltas match only when the kind and all four
			// slots agree in order; a Swap of A,B does not match a Swap of B,A.
			if(m_aToken[0] == a_oOther.m_aToken[0] &&
			   m_aToken[1] == a_oOther.m_aToken[1] &&
			   m_aAssignment[0] == a_oOther.m_aAssignment[0] &&
			   m_aAssignment[1] == a_oOther.m_aAssignment[1])
			{
				return true;
			}
		}

		return false;
	}

	public CommandDelta Invert()
	{
		StaffRoster[] aToken = new StaffRoster[2];
		TrackedItem[] aAssignment = new TrackedItem[2];
		ChangeKind2 eSort = ChangeKind2.Add;

		// Add and Remove trade places and keep only slot 0, leaving slot 1 null; Swap exchanges
		// the slots, so tokens A,B become B,A; NotSet copies both slots unchanged.
		switch(GetKind())
		{
			case ChangeKind2.Add:
			{
				eSort = ChangeKind2.Remove;
				aToken[0] = m_aToken[0];
				aAssignment[0] = m_aAssignment[0];
				break;
			}
			case ChangeKind2.Remove:
			{
				eSort = ChangeKind2.Add;
				aToken[0] = m_aToken[0];
				aAssignment[0] = m_aAssignment[0];
				break;
			}
			case ChangeKind2.Swap:
			{
				eSort = ChangeKind2.Swap;
				aToken[0] = m_aToken[1];
				aAssignment[0] = m_aAssignment[1];
				aToken[1] = m_aToken[0];
				aAssignment[1] = m_aAssignment[0];
				break;
			}
			case ChangeKind2.NotSet:
			{
				eSort = ChangeKind2.NotSet;
				aToken[0] = m_aToken[0];
				aToken[1] = m_aToken[1];
				aAssignment[0] = m_aAssignment[0];
				aAssignment[1] = m_aAssignment[1];
				break;
			}
		}

		return new CommandDelta(eSort, aToken, aAssignment);
	}

	public override string ToString()
	{
		string sResult = GetKind().ToString();

		if(m_aToken[0] != null)
		{
			sResult += Resources.LoadCompareToken_OpenSquareBracket + m_aToken[0].ToString();
		}
		if(m_aToken[1] != null)
		{
			sResult += Resources.LoadCompareToken_OpenSquareBracket + m_aToken[1].ToString();
		}

		return sResult;
	}
	#endregion
}
