/*
 * Unity view holding a reference to the AntFarm friends menu view.
 */
using AntFarm;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
	public class HeroesFriendsMenuControllerView : View
	{
		public FriendsMenuView FriendsMenuView;
	}
}
