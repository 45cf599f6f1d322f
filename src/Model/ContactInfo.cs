namespace CaldaLix.MsnServer.Model
{
    /// <summary>
    /// A row of the [Contact] table.
    /// </summary>
    public class ContactInfo
    {
        /// <summary>
        /// UserID is 0 until set; the tests pass new contacts to AddNew without setting it.
        /// </summary>
        private int _userID;
        /// <summary>
        /// Texts start empty, so a ContactInfo built with only a name has empty strings, not null,
        /// in the other fields.
        /// </summary>
        private string _userName = string.Empty;
        private string _spellName = string.Empty;
        private string _department = string.Empty;
        private string _job = string.Empty;
        private string _telephone = string.Empty;
        private string _mobile = string.Empty;
        private string _email = string.Empty;
        private string _address = string.Empty;

        public int UserID
        {
            get 
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }

        public string UserName
        {
            get 
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        /// <summary>
        /// The tests show Contact finds a contact by this spelling as well as by name, ignoring
        /// case ("ZhaoLiu" finds "zhaoliu"), and refuses a name or spelling equal to another
        /// contact's.
        /// </summary>
        public string SpellName
        {
            get 
            {
                return _spellName;
            }
            set
            {
                _spellName = value;
            }
        }

        public string Department
        {
            get 
            {
                return _department;
            }
            set
            {
                _department = value;
            }
        }

        public string Job
        {
            get 
            {
                return _job;
            }
            set
            {
                _job = value;
            }
        }

        public string Telephone
        {
            get 
            {
                return _telephone;
            }
            set
            {
                _telephone = value;
            }
        }

        public string Mobile
        {
            get 
            {
                return _mobile;
            }
            set
            {
                _mobile = value;
            }
        }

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

        public string Address
        {
            get 
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        public ContactInfo()
        {
            
        }
    }
}
