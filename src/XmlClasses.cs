/*
 * Plain classes that XmlSerializer fills from config.xml: the update URL, login fields, a proxy
 * on/off flag, and proxy host, port and credentials held as strings.
 */
using System;

namespace MessagesUpdater
{
    //Класс настроек
    public class UserSettings
    {
        public proxy ProxyInfo;
        public String Url;
        public String Login;
        public String Password;
        public bool UseProxy;
        public UserSettings() { }
    }

    //Класс прокси-серверов
    public class proxy
    {
        public string Host = "";
        public string Port = "";
        public String User = "";
        public string Pass = "";
        public proxy()
        {

        }
    }
}
