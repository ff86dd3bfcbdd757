/*
 * A timed command whose execution initializes the injected progression utility, which must be
 * injected before OnExecute runs.
 */
using BravoNor.Progression;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Utilities
{
    public class LoadProgressionDataCommand : TimedCommand
    {
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        protected override void OnExecute()
        {
            ProgressionUtility.Init();
        }
    }

}
