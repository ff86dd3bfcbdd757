/*
 * Timed command whose whole work is starting push notification registration through the shared
 * service.
 */
using BravoNor.Application;

namespace BravoNor.PushNotifications {
	public class StartPushNoteServiceCommand : TimedCommand
	{
		[Inject]
		public PushNotificationService PushNotificationService { private get; set; }

		protected override void OnExecute() {
			PushNotificationService.StartService();
		}
	}
}
