/*
 * Picks the address and address family for a server. Numeric dotted addresses go through GetIPv6.
 * Its "host&&family" result is split, and only a second part equal to "ipv6" switches to IPv6.
 * Host names are resolved through DNS, and IPv6 is chosen when the first returned address is IPv6.
 * Otherwise the input address is kept with InterNetwork.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

public class CompatibilityIP
{
    [DllImport("__Internal")]
    private static extern string getIPv6(string host, string port);

    static string GetIPv6(string host, string port)
    {
        // This managed method returns the host with "&&ipv4", so the numeric branch keeps IPv4.
        return host + "&&ipv4";//ipv4模式时 为了避免调用原生的libSystem.B.dylib 必须这么写
    }
    public static void GetIpType(string serverIp, string serverPort, out string newServerIp, out AddressFamily newServerAddressFamily)
    {
        newServerAddressFamily = AddressFamily.InterNetwork;
        newServerIp = serverIp;

        long ipv4;
        //直接判断是否为ipv4
        if (long.TryParse(serverIp.Replace(".", string.Empty), out ipv4))
        {
            try
            {
                
                //根据ip和端口获取到合成过后的ipv6地址
                string ipv6 = GetIPv6(serverIp, serverPort);
                if (!string.IsNullOrEmpty(ipv6))
                {
                    string[] tmpArray = Regex.Split(ipv6, "&&");
                    if (tmpArray.Length >= 2 && tmpArray[1] == "ipv6")
                    {

                        newServerIp = tmpArray[0];
                        newServerAddressFamily = AddressFamily.InterNetworkV6;
                    }
                }
            }
            catch (Exception e)
            {
                SDK.Scripts.Utils.Debuger.LogError(e.Message);
            }

            return;
        }

        // Any exception from GetHostAddresses is not caught in this method.
        IPAddress[] hostAddress = Dns.GetHostAddresses(serverIp);
        if (hostAddress.Length > 0)
        {
            //判断是否是ipv6
            if (hostAddress[0].AddressFamily == AddressFamily.InterNetworkV6)
            {
                newServerIp = hostAddress[0].ToString();
                newServerAddressFamily = AddressFamily.InterNetworkV6;
            }
        }
    }

}
