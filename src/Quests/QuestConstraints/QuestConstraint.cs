/*
 * Abstract base for quest constraints: data is added to configure a constraint, and IsMet then
 * tests an effect against it.
 */
using BravoNor.Engine;

namespace BravoNor.Quests.QuestConstraints
{
	public abstract class QuestConstraint
	{
		public abstract bool IsMet(Effect effect);

		public abstract void AddConstraintData(QuestConstraintData data);
	}
}
