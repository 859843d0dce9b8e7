// Stand-in for the GsmComm library's GsmCommMain (namespace GsmComm.GsmCommunication), written from its callers:
// the GSM modem on a serial port is a device, so instead of dialling, SendMessage appends each message it is
// handed (number and text, one tab-separated line) to the file the appSetting "SmsLogFile" names
// (~/App_Data/SentSms.txt in web.config).
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using GsmComm.PduConverter;

namespace GsmComm.GsmCommunication
{
    public class GsmCommMain
    {
        int portNumber;
        bool connected;

        public GsmCommMain(int portNumber, int baudRate, int timeout)
        {
            this.portNumber = portNumber;
        }

        public void Open()
        {
            connected = true;
        }

        public bool IsConnected()
        {
            return connected;
        }

        public void Close()
        {
            connected = false;
        }

        public void SendMessage(SmsSubmitPdu pdu)
        {
            if (!connected)
                throw new InvalidOperationException("Port COM" + portNumber + " is not open.");
            string path = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["SmsLogFile"]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, pdu.DestinationAddress + "\t" + pdu.UserDataText + Environment.NewLine);
        }
    }
}
