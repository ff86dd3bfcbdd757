/*
 * Timed command whose only work is to make the shared LocalizationMapper reload its strings.
 */
using BravoNor.Utilities;

namespace BravoNor.Application
{
    public class InitializeLocalizedStringsCommand : TimedCommand
    {
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        protected override void OnExecute()
        {
            LocalizationMapper.Reload();
        }
    }
}
