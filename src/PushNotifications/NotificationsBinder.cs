/*
 * Registers the push notification service, the wrapper behind NimblePush and the notification
 * listener implementation as cross-context singletons, so all contexts share one instance of each.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.injector.api;

namespace BravoNor.PushNotifications {
	public class NotificationsBinder : MvcsContextBinder {
		public NotificationsBinder() { }

		/// <summary>
		/// Returns a new binder on every call rather than a shared one.
		/// </summary>
		public static NotificationsBinder GetInstance() {
			return new NotificationsBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder) {
			injectionBinder.Bind<PushNotificationService>().ToSingleton().CrossContext();
			injectionBinder.Bind<NimblePush>().To<NimblePushWrapper>().ToSingleton().CrossContext();

			injectionBinder.Bind<NimbleNotificationListener>().To<NimbleNotificationListenerImpl>().ToSingleton().CrossContext();
		}
	}
}
