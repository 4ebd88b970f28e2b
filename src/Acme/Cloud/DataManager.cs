/*
 * Chooses where game data comes from and writes it back. Load asks the type checker in a fixed
 * order, and Commit stores a fresh snapshot from SaveGameService under the same key that Load
 * reads.
 */
using UnityEngine;

namespace Acme.Cloud
{
    public class DataManager
    {
        private readonly SaveGameService _saveGameService;
        private readonly ISaveGameTypeChecker _saveGameTypeChecker;
        private readonly DataService.IDataService _dataService;

        [Zenject.Inject]
        public DataManager(SaveGameService saveGameService, ISaveGameTypeChecker saveGameTypeChecker, DataService.IDataService dataService)
        {
            _saveGameService = saveGameService;
            _saveGameTypeChecker = saveGameTypeChecker;
            _dataService = dataService;
        }

        public void Commit()
        {
            var snapshot = _saveGameService.BuildSnapshot();
            _dataService.SetObject("GameData", snapshot);
            // Save follows SetObject so that the data service flushes the write, as
            // MockDataService does with PlayerPrefs.Save.
            _dataService.Save();
        }

        public GameData Download()
        {
            return null;
        }

        public GameData Recover()
        {
            return null;
        }

        public GameData Create()
        {
            return _saveGameService.BuildSnapshot();
        }

        public GameData Load()
        {
            // The first true flag wins, in the order cloud, old, saved. With none set, a new
            // snapshot is returned but is not stored until Commit.
            if (_saveGameTypeChecker.HasCloudVersion) return Download();
            if (_saveGameTypeChecker.HasOldVersion) return Recover();
            if (_saveGameTypeChecker.HasSavedVersion) return _dataService.GetObject<GameData>("GameData");
            return Create();
        }
    }
}
