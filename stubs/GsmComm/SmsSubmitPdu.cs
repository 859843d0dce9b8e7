// Stand-in for the GsmComm library's SmsSubmitPdu (namespace GsmComm.PduConverter), written from its callers:
// a text message to one number, refused (ArgumentException) when the number is not a phone number or the
// text does not fit in one message.
using System;
using System.Text.RegularExpressions;

namespace GsmComm.PduConverter
{
    public class SmsSubmitPdu
    {
        public readonly string UserDataText, DestinationAddress;

        public SmsSubmitPdu(string userDataText, string destinationAddress)
        {
            if (!Regex.IsMatch(destinationAddress, @"^\+?[0-9]{3,20}$"))
                throw new ArgumentException("Invalid destination address: " + destinationAddress);
            if (userDataText.Length > 160)
                throw new ArgumentException("The text is longer than 160 characters.");
            UserDataText = userDataText;
            DestinationAddress = destinationAddress;
        }
    }
}
