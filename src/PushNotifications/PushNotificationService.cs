/*
 * Starts push notification registration for the current identity, gathering all the values the
 * push wrapper needs into one call. The birth date is passed as epoch seconds, or zero when the
 * age service has none. Sandbox mode is always off. Notifications are sent only when local data
 * has both the send-notifications setting and age compliance set. All four callbacks are the same
 * no-op handler.
 */
using BravoNor.AgeGate;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.LocalDataStore;

namespace BravoNor.PushNotifications {
	public class PushNotificationService
	{
		[Inject]
		public NimblePush NimblePush { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public AgeValidationService AgeValidationService { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public virtual void StartService() {
			var identity = IdentityProvider.GetIdentity();
			var birthDate = AgeValidationService.GetBirthDate();
			var birthDateEpoch = birthDate.HasValue ? DateTimeUtils.ToEpochTimeSeconds(birthDate.Value) : 0d;
			var useSandbox = ShouldUseSandbox();
			var shouldSendNotifications = ShouldSendNotifications();
			ChannelLogger.LogVerbose("NOTES", $"Registering for push notifications - sendNotifications: {shouldSendNotifications}, useSandbox: {useSandbox}");
			NimblePush.Start(identity, birthDateEpoch, useSandbox, shouldSendNotifications, NoOpDelegate, NoOpDelegate, NoOpDelegate, NoOpDelegate);
		}

		private bool ShouldSendNotifications() {
			return LocalDataProvider.GetLocalData().SendNotifications && LocalDataProvider.GetLocalData().IsAgeCompliant;
		}

		private bool ShouldUseSandbox() {
			return false;
		}

		/// <summary>
		/// One method fits all four callback delegates used in StartService, since each takes an
		/// int and a string.
		/// </summary>
		private void NoOpDelegate(int notUsedInt, string notUsedString) { }
	}
}
