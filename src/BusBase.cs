namespace BusLayer
{
    public class BusBase
    {
        private bool _HasErrors;
        /// <summary>
        /// Property in the business class to determine if there are errors
        /// </summary>
        public bool HasErrors
        {
            //read only property since we never want
            //it changed programmatically only via a change
            //in the error message string
            get { return _HasErrors; }
        }//eof property HasErrors
        /// <summary>
        /// Property in the business class for error messages
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                //store the error message
                _ErrorMessage = value;
                //set the booleam to true if there is a message
                _HasErrors = (value.Length == 0 ? false : true);
            }//end of set
        }//eof property ErrorMessage
        private string _ErrorMessage = string.Empty;
    }//eof class BusBase
}
