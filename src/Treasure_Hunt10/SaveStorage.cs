/*
 * Keeps the shared save state in static fields: the progression data, the current save descriptor
 * and the world grid. Progression is stored as XML in THProgression.dat under the fixed directory
 * "T". The world and the level are binary files in a directory named by CurrentSave.Key, so
 * CurrentSave must be set before any of those loads or saves. ApplyOptions pushes the stored
 * volume and key bindings into the game. SaveVolume and SaveKeyboardConfiguration copy them back
 * and write the progression file at once.
 */
using System.IO.IsolatedStorage;

using Microsoft.Xna;

using TreasureHunt;
using Base;

namespace Treasure_Hunt10
{
    public static class SaveStorage
    {
        public static TreasureHuntData TreasureHuntData;
        public static RewardCodeInfo CurrentSave;
        public static TileGrid World;

        public static IsolatedStorageFile GetUserStore()
        {
            return IsolatedStorageFile.GetUserStoreForDomain(); 
        }

        public static void LoadProgression()
        {
            Serializer serializer = new Serializer();
            object data = serializer.XmlDeserialize(typeof(TreasureHuntData), "T", "THProgression.dat");

            // When nothing is deserialized, fresh data is created and its options are initialized;
            // InitOptions calls into TreasureHuntData, so it must come after this assignment.
            if (data == null)
            {
                TreasureHuntData = new TreasureHuntData();
                SaveStorage.InitOptions();
            }
            else
            {
                TreasureHuntData = (TreasureHuntData)data;
            }
        }

        public static bool LevelFileExists()
        {
            Serializer serializer = new Serializer();
            return serializer.FileExists("T", "THLevel.dat");
        }

        public static string[] GetSaveRootDirectories()
        {
            Serializer serializer = new Serializer();
            return serializer.GetRootDirectoryNames("T*");
        }

        public static void LoadWorld()
        {
            // A new TileGrid replaces any earlier world before the file is read into it;
            // BinaryDeserialize is given the instance to fill and returns nothing.
            World = new TileGrid();
            Serializer serializer = new Serializer();
            serializer.BinaryDeserialize(SaveStorage.World, SaveStorage.CurrentSave.Key, "THWorld.dat");
        }

        public static void LoadLevel(HomeLevel level)
        {
            Serializer serializer = new Serializer();
            serializer.BinaryDeserialize(level, SaveStorage.CurrentSave.Key, "THLevel.dat");
        }

        public static void ApplyOptions()
        {
            MusicMenuEntry.SetVolumeState(SaveStorage.TreasureHuntData.Options.Volume);
            KeyBindings.Keys = SaveStorage.TreasureHuntData.Options.KeyboardConfiguration;
        }

        public static void ReservedHook()
        {
        }

        public static void SaveProgression()
        {
            Serializer serializer = new Serializer();
            serializer.XmlSerialize(SaveStorage.TreasureHuntData, "T", "THProgression.dat");
        }

        /// <summary>
        /// The current key is remembered when it is non-empty, a new timestamp is set, and the key
        /// is rebuilt. If the rebuilt key matches the old one, the old key is cleared so the live
        /// directory is not deleted. World and level are written under the new key before the old
        /// directory is removed, so the old save is deleted only after both new files have been
        /// written. For example, old key A and new key B writes to B, then deletes A. Returns the
        /// save's seed.
        /// </summary>
        public static string SaveAndDeleteOldWorld(HomeLevel level)
        {
            string str = string.Empty;
            if (CurrentSave.Key != string.Empty)
            {
                str = CurrentSave.Key;
            }
            CurrentSave.Timestamp = DifficultyListControl.GetTimestampKey();
            CurrentSave.BuildKey();
            if (str == CurrentSave.Key)
            {
                str = string.Empty;
            }
            SaveWorld();
            SaveLevel(level);
            if (str != string.Empty)
            {
                Serializer serializer = new Serializer();
                serializer.TestDeleteDir(str);
            }

            return CurrentSave.Seed;
        }

        public static void SaveWorld()
        {
            Serializer serializer = new Serializer();
            serializer.BinarySerialize(SaveStorage.World, SaveStorage.CurrentSave.Key, "THWorld.dat");
        }

        public static void SaveLevel(HomeLevel level)
        {
            Serializer serializer = new Serializer();
            serializer.BinarySerialize(level, SaveStorage.CurrentSave.Key, "THLevel.dat");
        }

        /// <summary>
        /// Reads the current volume back into the options and rewrites the whole progression file.
        /// </summary>
        public static void SaveVolume()
        {
            SaveStorage.TreasureHuntData.Options.Volume = MusicMenuEntry.GetVolumeState();
            SaveStorage.SaveProgression();
        }

        public static void SaveKeyboardConfiguration()
        {
            SaveStorage.TreasureHuntData.Options.KeyboardConfiguration = KeyBindings.Keys;
            SaveStorage.SaveProgression();
        }

        public static void InitOptions()
        {
            TreasureHuntData.InitOptionsParams();
        }

        public static void ResetGameParams()
        {
            TreasureHuntData.ResetGameAndGamerParams();
        }

        /// <summary>
        /// Unlike InitOptions and ResetGameParams, this writes the progression file immediately
        /// after the change.
        /// </summary>
        public static void ResetAchievement(int index)
        {
            TreasureHuntData.ResetAchie(index);
            SaveStorage.SaveProgression();
        }

        public static int GetAchievementCode(int index)
        {
            return TreasureHuntData.GetAchieCode(index);
        }
    }
}
