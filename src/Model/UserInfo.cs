namespace CaldaLix.MsnServer.Model
{
    /// <summary>
    /// A row of the [Users] table.
    /// </summary>
    public class UserInfo
    {
        private string _email = string.Empty;
        /// <summary>
        /// False by default, as in GetList's fallback; the permission window shows such users in
        /// grey.
        /// </summary>
        private bool _isValid;

        public string Email
        {
            get 
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        public bool IsValid
        {
            get 
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
            }
        }

        public UserInfo()
        {
            
        }
    }
}
