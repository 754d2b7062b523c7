// Stand-in for the Google Play Games plug-in: platform activation and configuration, and saved games that open, read and commit real bytes in a store kept in memory, keyed by file name.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesClientConfiguration s_Configuration = PlayGamesClientConfiguration.DefaultConfiguration;
        private static PlayGamesPlatform s_Instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null) s_Instance = new PlayGamesPlatform(s_Configuration);
                return s_Instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            s_Configuration = configuration;
            s_Instance = new PlayGamesPlatform(configuration);
        }

        /// <summary>Makes this platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        private readonly SavedGameClient m_SavedGame;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            m_SavedGame = new SavedGameClient(configuration.EnableSavedGames);
        }

        public SavedGameClient SavedGame { get { return m_SavedGame; } }
    }

    /// <summary>Saved games of the signed-in player. Calls fail unless the configuration enabled saved games and the player is signed in.</summary>
    public class SavedGameClient
    {
        private sealed class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public bool IsOpen { get; set; }
        }

        /// <summary>The cloud's copy of every saved game, by file name; kept across scenes, cleared by the engine's reset.</summary>
        private static readonly Dictionary<string, byte[]> s_Store = new Dictionary<string, byte[]>();

        static SavedGameClient() { Engine.Resetting += s_Store.Clear; }

        private readonly bool m_Enabled;

        internal SavedGameClient(bool _enabled) { m_Enabled = _enabled; }

        private SavedGameRequestStatus Check(ISavedGameMetadata metadata)
        {
            // Sign-in is read from GameServices, not from the Play Games player's authentication
            // as in the plug-in.
            if (!m_Enabled || !GameServices.Instance.IsLoggedIn()) return SavedGameRequestStatus.AuthenticationError;
            if (metadata != null && !metadata.IsOpen) return SavedGameRequestStatus.BadInputError;
            return SavedGameRequestStatus.Success;
        }

        /// <summary>
        /// The data source and resolution strategy are ignored, and the callback runs before this
        /// method returns, whereas the plug-in calls it back later, once the service has answered.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            SavedGameRequestStatus status = Check(null);
            if (status == SavedGameRequestStatus.Success && !s_Store.ContainsKey(filename)) s_Store[filename] = new byte[0];
            completedCallback(status, status == SavedGameRequestStatus.Success ? new Metadata { Filename = filename, IsOpen = true } : null);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            SavedGameRequestStatus status = Check(metadata);
            completedCallback(status, status == SavedGameRequestStatus.Success ? (byte[])s_Store[metadata.Filename].Clone() : null);
        }

        /// <summary>Stores the bytes under the file's name and closes the file, as a commit does.</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // updateForMetadata is ignored, so no description or played time is kept, unlike the
            // plug-in, which applies the update to the saved game's metadata.
            SavedGameRequestStatus status = Check(metadata);
            if (status == SavedGameRequestStatus.Success)
            {
                s_Store[metadata.Filename] = (byte[])updatedBinaryData.Clone();
                ((Metadata)metadata).IsOpen = false;
            }
            callback(status, metadata);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public class PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            private bool m_EnableSavedGames;

            public Builder EnableSavedGames()
            {
                m_EnableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = m_EnableSavedGames }; }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }

    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        bool IsOpen { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            /// <summary>
            /// The builder has no setters, so every update it builds is empty.
            /// </summary>
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
        }
    }
}
