/*
 * Plain holder that pairs a display text with an integer value; a new instance starts with an
 * empty text and the value -1, and both properties just read and write their backing fields.
 */
namespace CaldaLix.MsnServer.Model
{
    public class EnumInfo
    {
        private string _fieldText = string.Empty;
        private int _fieldValue = -1;

        public string FieldText
        {
            get 
            {
                return _fieldText;
            }
            set
            {
                _fieldText = value;
            }
        }

        public int FieldValue
        {
            get 
            {
                return _fieldValue;
            }
            set
            {
                _fieldValue = value;
            }
        }

        public EnumInfo()
        {
            
        }
    }
}
