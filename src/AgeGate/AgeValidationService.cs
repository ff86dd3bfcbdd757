using System;
using BravoNor.LocalDataStore;

namespace BravoNor.AgeGate
{
    /// <summary>
    /// What the age gate left about the player: whether the player is age compliant (the stored
    /// flag), and the birth date and age. No age gate in this client records a birth date, so
    /// those are not known (null).
    /// </summary>
    public class AgeValidationService
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public bool IsAgeCompliant()
        {
            return LocalDataProvider.GetLocalData().IsAgeCompliant;
        }

        public DateTime? GetBirthDate()
        {
            return null;
        }

        public int? GetAge()
        {
            return null;
        }
    }
}
