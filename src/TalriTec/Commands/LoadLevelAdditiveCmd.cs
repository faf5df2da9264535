/*
 * Loads a Unity scene additively, by name or build index, as an AsyncOperation. It then polls that
 * operation on every MainUpdate and completes once it reports isDone.
 */
using TalriTec.BasicEvents;
using TalriTec.EventModelUtils;
using UnityEngine;

namespace TalriTec.Commands
{
    public class LoadLevelAdditiveCmd : Command
    {
        private bool isAsync;

        private AsyncOperation loading;
        private bool byName;
        private string levelName;
        private int levelIndex;

        public LoadLevelAdditiveCmd(int levelIndex)
        {
            this.levelIndex = levelIndex;
            isAsync = false;
            byName = false;
        }

        public LoadLevelAdditiveCmd(string levelName)
        {
            this.levelName = levelName;
            isAsync = false;
            byName = true;
        }

        public override void Execute()
        {
            // LoadAsync sets isAsync before Update is subscribed, so Update always finds loading
            // assigned.
            LoadAsync();
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);
        }

        private void LoadAsync()
        {
            isAsync = true;
            if (byName)
            {
                loading = Application.LoadLevelAdditiveAsync(levelName);
            }
            else
            {
                loading = Application.LoadLevelAdditiveAsync(levelIndex);
            }
        }

        private void Update()
        {
            if (isAsync)
            {
                if (loading.isDone)
                {
                    // Unsubscribing before Complete stops the poll from running again after the
                    // command has finished.
                    OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);
                    Complete();
                }
            }
            else
            {
                Complete();
            }
        }
    }
}
