using System;
using System.Linq;
using System.Text;

namespace Mivolor.VMS
{
    /// <summary>
    /// Password rules for one named policy; every numeric limit is clamped by its setter, and zero
    /// turns that check off.
    /// </summary>
    [Serializable]
    public class PasswordPolicy : NamedObject
    {
        private string   _description        = string.Empty;
        private int      _requiredLength      = 0;
        private int      _requiredUniqueChars = 0;
        private int      _maxFailedAttempts   = 0;
        private int      _lockoutTimeMin      = 0;
        private int      _maxPasswordAgeDays  = 0;
        private int      _passwordHistoryLength = 0;

        public string Description
        {
            get { return _description; }
            set { _description = Kernel.CutString(value, 1024); }
        }

        public bool IsDefault
        {
            get;
            set;
        }

        public int RequiredLength
        {
            get { return _requiredLength; }
            set { _requiredLength = VariousExtensions.LimitToRange(value, 0, 65535); }
        }

        public int RequiredUniqueChars
        {
            get { return _requiredUniqueChars; }
            set { _requiredUniqueChars = VariousExtensions.LimitToRange(value, 0, 100000); }
        }

        public bool RequireDigits
        {
            get;
            set;
        }

        public bool RequireLowercase
        {
            get;
            set;
        }

        public bool RequireUppercase
        {
            get;
            set;
        }

        public bool RequireSpecial
        {
            get;
            set;
        }

        public int MaxFailedAttempts
        {
            get { return _maxFailedAttempts; }
            set { _maxFailedAttempts = VariousExtensions.LimitToRange(value, 0, 10000); }
        }

        public int LockoutTimeMin
        {
            get { return _lockoutTimeMin; }
            set { _lockoutTimeMin = VariousExtensions.LimitToRange(value, 0, 10000); }
        }

        public int MaxPasswordAgeDays
        {
            get { return _maxPasswordAgeDays; }
            set { _maxPasswordAgeDays = VariousExtensions.LimitToRange(value, 0, 10000); }
        }

        public int PasswordHistoryLength
        {
            get { return _passwordHistoryLength; }
            set { _passwordHistoryLength = VariousExtensions.LimitToRange(value, 0, 10000); }
        }

        public PasswordPolicy()
        {
        }

        /// <summary>
        /// Copies through the property setters, so every value is clamped again on the way in.
        /// </summary>
        public PasswordPolicy(PasswordPolicy policy) : base(policy)
        {
            Description          = policy.Description;
            IsDefault            = policy.IsDefault;
            RequiredLength       = policy.RequiredLength;
            RequiredUniqueChars  = policy.RequiredUniqueChars;
            RequireDigits        = policy.RequireDigits;
            RequireLowercase     = policy.RequireLowercase;
            RequireUppercase     = policy.RequireUppercase;
            RequireSpecial       = policy.RequireSpecial;
            MaxFailedAttempts    = policy.MaxFailedAttempts;
            LockoutTimeMin       = policy.LockoutTimeMin;
            MaxPasswordAgeDays   = policy.MaxPasswordAgeDays;
            PasswordHistoryLength = policy.PasswordHistoryLength;
        }

        public override bool Equals(object obj)
        {
            // The base comparison has already checked the type, which is what makes the cast below
            // succeed.
            if (!base.Equals(obj))
                return false;

            PasswordPolicy policy = (PasswordPolicy) obj;

            return Description         == policy.Description 
                && IsDefault           == policy.IsDefault 
                && RequiredLength      == policy.RequiredLength 
                && RequiredUniqueChars == policy.RequiredUniqueChars 
                && RequireDigits       == policy.RequireDigits 
                && RequireLowercase    == policy.RequireLowercase 
                && RequireUppercase    == policy.RequireUppercase 
                && RequireSpecial      == policy.RequireSpecial 
                && MaxFailedAttempts   == policy.MaxFailedAttempts 
                && LockoutTimeMin      == policy.LockoutTimeMin 
                && MaxPasswordAgeDays  == policy.MaxPasswordAgeDays 
                && PasswordHistoryLength  == policy.PasswordHistoryLength;
        }

        /// <summary>
        /// Hashes on ID only, so two policies with equal ID but different rules share a bucket and
        /// are then told apart by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new PasswordPolicy(this);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure; an empty password passes when
        /// no rule is active.
        /// </summary>
        public bool MeetsStrengthRequirements(String password)
        {
            if (password == null)
                throw new ArgumentNullException();

            if (RequiredLength > 0 && password.Length < RequiredLength)
                return false;

            // Counts distinct characters, so with RequiredUniqueChars = 3 "aab" fails (2) and
            // "abc" passes.
            if (RequiredUniqueChars > 0 && password.Distinct().Count() < RequiredUniqueChars)
                return false;

            if (RequireDigits && !(password.Any(char.IsDigit)))
                return false;

            if (RequireLowercase && !(password.Any(char.IsLower)))
                return false;

            if (RequireUppercase && !(password.Any(char.IsUpper)))
                return false;

            // Any character that is neither a letter nor a digit, including a space, counts as
            // special.
            if (RequireSpecial && !(password.Any(c => !char.IsLetterOrDigit(c))))
                return false;

            return true;
        }

        /// <summary>
        /// Uses the same checks as MeetsStrengthRequirements but gathers every failure, one
        /// CRLF-ended line each; returns an empty string when all pass.
        /// </summary>
        public string GetPasswordStrengthErrorMessage(string password)
        {
            if (password == null)
                throw new ArgumentNullException();

            var sb = new StringBuilder();

            if (RequiredLength > 0 && password.Length < RequiredLength)
                sb.AppendLineRN(string.Format(Properties.Resources.PasswordPolicy_RequiredLengthX1, RequiredLength));

            if (RequiredUniqueChars > 0 && password.Distinct().Count() < RequiredUniqueChars)
                sb.AppendLineRN(string.Format(Properties.Resources.PasswordPolicy_RequiredUniqueChars, RequiredUniqueChars));

            if (RequireDigits && !(password.Any(char.IsDigit)))
                sb.AppendLineRN(Properties.Resources.PasswordPolicy_RequireDigits);

            if (RequireLowercase && !(password.Any(char.IsLower)))
                sb.AppendLineRN(Properties.Resources.PasswordPolicy_RequireLowercase);

            if (RequireUppercase && !(password.Any(char.IsUpper)))
                sb.AppendLineRN(Properties.Resources.PasswordPolicy_RequireUppercase);

            if (RequireSpecial && !(password.Any(c => !char.IsLetterOrDigit(c))))
                sb.AppendLineRN(Properties.Resources.PasswordPolicy_RequireSpecial);

            if (sb.Length > 0)
                return string.Format(Properties.Resources.PasswordPolicy_DoesntMeetPolicy_X1, sb.ToString());

            return string.Empty;
        }
    }
}
