using System;

namespace CaldaLix.MsnServer.Model
{
    /// <summary>
    /// A row of the [FeedBack] table.
    /// </summary>
    public class FeedBackInfo
    {
        /// <summary>
        /// ID is 0 until the row is read back, since FeedBack.AddNew does not fill it in.
        /// </summary>
        private int _id;
        private string _userName = string.Empty;
        private string _content = string.Empty;
        /// <summary>
        /// DateTime.MinValue until set; AddNew overwrites it with the current time in whole
        /// seconds.
        /// </summary>
        private DateTime _createDate;

        public int ID
        {
            get 
            {
                return _id;
            }
            set
            {
                _id = value;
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

        public string Content
        {
            get 
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        public DateTime CreateDate
        {
            get 
            {
                return _createDate;
            }
            set
            {
                _createDate = value;
            }
        }

        public FeedBackInfo()
        {
            
        }
    }
}
