/*
 * Publishes the local build and content versions as JSON presence metadata and uses a friend's
 * published metadata to decide whether a challenge must be denied and with what reason. Init runs
 * after injection: it caches both local versions, substituting "0.0.0" when no content version is
 * loaded, and subscribes the two private handlers to the challenge signals. UpdateCustomMetadata
 * serializes the local versions and dispatches them for the social layer to publish.
 * CheckForVersionMismatch denies on any exact string difference, on missing metadata or on a parse
 * failure. GetDenyReasonForFriend compares parsed System.Version values, client first and then
 * content, and reports the first difference it finds.
 */
using System;
using AntFarm;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Multiplayer.Config;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;


namespace BravoNor.Social
{
    /// <summary>
    /// Empty subclasses of the AntFarm signals, giving this namespace its own signal types to
    /// inject and listen on.
    /// </summary>
    public class SocialChallengeAllowClientOpponentDenialSignal : AntFarm.SocialChallengeAllowClientOpponentDenialSignal {}
    public class SocialChallengeGetClientOpponentDenialReasonSignal : AntFarm.SocialChallengeGetClientOpponentDenialReasonSignal { }

    /// <summary>
    /// Shape of the JSON written by UpdateCustomMetadata and read back by Parse; both fields hold
    /// version strings.
    /// </summary>
    public class HeroesCustomPresenceMetadata
    {
        public string ClientVersion;
        public string ContentVersion;
    }

    public class HeroesCustomPresenceMetadataService
    {
        /// <summary>
        /// Reason strings passed to the deny-reason callback; each one says whether the local
        /// client or content is newer or older than the friend's.
        /// </summary>
        public const string CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_NEWER = "FRIEND_CHALLENGE_INVALID_ASSETBUNDLE_IS_NEWER";
        public const string CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_OLDER = "FRIEND_CHALLENGE_INVALID_ASSETBUNDLE_IS_OLDER";
        public const string CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER = "FRIEND_CHALLENGE_INVALID_BUILDVERSION_IS_NEWER";
        public const string CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_OLDER = "FRIEND_CHALLENGE_INVALID_BUILDVERSION_IS_OLDER";
        public const string CHALLENGE_DENY_REASON_INVALID_UNKNOWN_REASON = "FRIEND_CHALLENGE_INVALID_UNKNOWN_REASON";

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public AssetBundleInfoProvider AssetBundleInfoProvider { private get; set; }

        [Inject]
        public SocialPresenceSetCustomMetadataSignal SocialPresenceSetCustomMetadataSignal { private get; set; }

        [Inject]
        public SocialChallengeAllowClientOpponentDenialSignal SocialChallengeAllowClientOpponentDenialSignal { private get; set; }

        [Inject]
        public SocialChallengeGetClientOpponentDenialReasonSignal SocialChallengeGetClientOpponentDenialReasonSignal {private get; set;}

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Parsed forms used for ordered comparisons; new Version throws on a string it can't
        /// parse, so an unparseable build version makes Init throw.
        /// </summary>
        private Version LocalClientVersion;
        private Version LocalContentVersion;
        /// <summary>
        /// Raw string kept alongside the parsed form because publishing and the mismatch check
        /// compare strings, not Version values.
        /// </summary>
        private string LocalContentVersionString;

        [PostConstruct]
        public void Init()
        {
            LocalClientVersion = new Version(BuildInfoProvider.GetBuildVersion());

            LocalContentVersionString = AssetBundleInfoProvider.GetLoadedVersion();
            if (LocalContentVersionString == null)
            {
                LocalContentVersionString = "0.0.0";
            }

            LocalContentVersion = new Version(LocalContentVersionString);

            SocialChallengeAllowClientOpponentDenialSignal.AddListener(CheckForVersionMismatch);
            SocialChallengeGetClientOpponentDenialReasonSignal.AddListener(GetDenyReasonForFriend);
            ChannelLogger.LogVerbose("SOCIAL", $"[HeroesCustomPresenceMetadataService] Init LocalClientVersion: {LocalClientVersion} LocalContentVersion: {LocalContentVersion}");
        }
        
        /// <summary>
        /// Reads the build version fresh on each call but reuses the content version cached by
        /// Init.
        /// </summary>
        public void UpdateCustomMetadata()
        {
            HeroesCustomPresenceMetadata customPresenceMetaData = new HeroesCustomPresenceMetadata(){
                ClientVersion = BuildInfoProvider.GetBuildVersion(),
                ContentVersion = LocalContentVersionString
            };

            string serializedMetaData = JsonSerializer.Serialize<HeroesCustomPresenceMetadata>(customPresenceMetaData);

            SocialPresenceSetCustomMetadataSignal.Dispatch(serializedMetaData);
        }

        public HeroesCustomPresenceMetadata Parse(string rawData)
        {
            return JsonSerializer.Deserialize<HeroesCustomPresenceMetadata>(rawData);
        }

        /// <summary>
        /// Signals denial by calling invokeIfDeny at most once; returning without calling it means
        /// the challenge is allowed.
        /// </summary>
        private void CheckForVersionMismatch(FriendRecord friendRecord, Action invokeIfDeny)
        {
            ChannelLogger.LogVerbose("SOCIAL", $"CheckForVersionMismatch raw friend metadata: {friendRecord.CustomGameMeta}");
            if (string.IsNullOrEmpty(friendRecord.CustomGameMeta))
            {
                invokeIfDeny();
                return;
            }

            try
            {
                HeroesCustomPresenceMetadata friendMetadata = Parse(friendRecord.CustomGameMeta);
                // Exact string comparison, so "1.2" against "1.2.0" counts as a mismatch even
                // though both name the same release.
                if(BuildInfoProvider.GetBuildVersion() != friendMetadata.ClientVersion || LocalContentVersionString != friendMetadata.ContentVersion)
                {
                    invokeIfDeny();
                }
            }
            catch(Exception ex)
            {
                ChannelLogger.LogError("SOCIAL", $"Unable to check versions of friendRecord with raw CustomGameMeta: {friendRecord.CustomGameMeta} cause: {ex}");
                invokeIfDeny();
            }
        }

        /// <summary>
        /// Calls callback exactly once with a reason string, from the first comparison that finds a
        /// difference or from the final fallback.
        /// </summary>
        private void GetDenyReasonForFriend(FriendRecord friendRecord, Action<string> callback)
        {
            if (string.IsNullOrEmpty(friendRecord.CustomGameMeta))
            {
                // Missing metadata is reported as the local client being newer.
                callback(CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER);
                return;
            }

            try
            {
                HeroesCustomPresenceMetadata friendMetadata = Parse(friendRecord.CustomGameMeta);
                
                // Throws on a null or malformed version string; the catch below then routes to the
                // unknown reason.
                Version friendClientVersion = new Version(friendMetadata.ClientVersion);
                // The || short-circuits, so only one helper can call the callback. Comparison is
                // numeric per component: local 1.10.0 against friend 1.9.2 compares 10 > 9 and
                // reports local newer.
                if(DenyReasonIsLocalClientNewer(friendClientVersion, callback) || DenyReasonIsLocalClientOlder(friendClientVersion, callback))
                {
                    return;
                }

                Version friendContentVersion = new Version(friendMetadata.ContentVersion);
                if(DenyReasonIsLocalContentNewer(friendContentVersion, callback) || DenyReasonIsLocalContentOlder(friendContentVersion, callback))
                {
                    return;
                }
            }
            catch(Exception ex)
            {
                ChannelLogger.LogError("SOCIAL", $"Unable to check versions of friendRecord: {ex}");
            }

            // Reached when both versions compare equal or when parsing threw.
            callback(CHALLENGE_DENY_REASON_INVALID_UNKNOWN_REASON);
        }

        /// <summary>
        /// Each of the four helpers calls the callback only when its comparison holds and returns
        /// that result, so the caller can stop at the first match.
        /// </summary>
        private bool DenyReasonIsLocalClientNewer(Version opponentClientVersion, Action<string> denyReasonCallback)
        {
            // is the users client newer than the friend?
            bool result = LocalClientVersion.CompareTo(opponentClientVersion) > 0;
            if(result)
            {
                denyReasonCallback(CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER);
            }

            return result;
        }

        private bool DenyReasonIsLocalClientOlder(Version opponentClientVersion, Action<string> denyReasonCallback)
        {
            // is the users client older than the friend?
            bool result = LocalClientVersion.CompareTo(opponentClientVersion) < 0;
            if(result)
            {
                denyReasonCallback(CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_OLDER);
            }

            return result;
        }

        /// <summary>
        /// Content helpers use LocalContentVersion, which is 0.0.0 when no content was loaded, so
        /// that client compares as older than any friend with a loaded content version above 0.0.0.
        /// </summary>
        private bool DenyReasonIsLocalContentNewer(Version opponentContentVersion, Action<string> denyReasonCallback)
        {
            // is the users content newer than the friend?
            bool result = LocalContentVersion.CompareTo(opponentContentVersion) > 0;
            if(result)
            {
                denyReasonCallback(CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_NEWER);
            }

            return result;
        }

        private bool DenyReasonIsLocalContentOlder(Version opponentContentVersion, Action<string> denyReasonCallback)
        {
            // is the users content older than the friend?
            bool result = LocalContentVersion.CompareTo(opponentContentVersion) < 0;
            if(result)
            {
                denyReasonCallback(CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_OLDER);
            }

            return result;
        }
    }
}
