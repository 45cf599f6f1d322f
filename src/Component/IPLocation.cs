namespace CaldaLix.MsnServer.Component
{
    /// <summary>
    /// Where an IP address is, as QQWry.Dat tells it.
    /// </summary>
    public class IPLocation
    {
        /// <summary>
        /// Both texts start empty, so a location whose parts were never set reads as empty strings
        /// rather than null.
        /// </summary>
        private string _country = string.Empty;
        private string _zone = string.Empty;

        public string Country
        {
            get 
            {
                return _country;
            }
            set
            {
                _country = value;
            }
        }

        public string Zone
        {
            get 
            {
                return _zone;
            }
            set
            {
                _zone = value;
            }
        }

        public IPLocation()
        {
            
        }
    }
}
