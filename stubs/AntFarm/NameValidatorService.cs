// Stand-in for AntFarm.NameValidatorService and its player-name and Facebook-name rules.
namespace AntFarm
{
    public class NameValidatorService
    {
        public virtual bool IsCharacterValid(char c)
        {
            return !char.IsControl(c) && !char.IsSurrogate(c);
        }

        public bool IsNameValid(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length < AntFarmSocialModule.MIN_NAME_LENGTH || name.Length > AntFarmSocialModule.MAX_NAME_LENGTH)
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!IsCharacterValid(c))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Player names: ASCII letters, digits and underscores.
    /// </summary>
    public class PlayerNameValidatorService : NameValidatorService
    {
        public override bool IsCharacterValid(char c)
        {
            return c < 128 && (char.IsLetterOrDigit(c) || c == '_');
        }
    }

    /// <summary>
    /// Facebook names: letters of any script, spaces, hyphens, dots and apostrophes.
    /// </summary>
    public class FacebookNameValidatorService : NameValidatorService
    {
        public override bool IsCharacterValid(char c)
        {
            return char.IsLetter(c) || c == ' ' || c == '-' || c == '.' || c == '\'';
        }
    }
}
