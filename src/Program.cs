/*
 * Switches a device on or off over HTTP and prints its reply. Main needs exactly three arguments
 * (device id, host:port, and "0" or "1") and blocks on Power, which posts a JSON switch command to
 * the device's /zeroconf/switch endpoint. Any error is printed as its message.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SonoffPowerManager
{
    class Program
    {
        static void Main(string[] args)
        {
            // Any other argument count exits silently with no output.
            if (args.Length==3)
            {
                try
                {
                    // GetAwaiter().GetResult() blocks until the request finishes and rethrows the
                    // task's own exception, so the catch prints its real message.
                    Console.WriteLine(Power(args[0],args[1],args[2]).GetAwaiter().GetResult());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
              
            }

        }
        public static async Task<String> Power(string deviceid,string ipport,string onoff)
        {
            var client = new HttpClient();
            if(onoff=="0")
            {
                var content = new StringContent("{ \"deviceid\": \"" + deviceid + "\", \"data\": { \"switch\": \"off\" } }", Encoding.UTF8, "application/json");
                var response = await client.PostAsync("http://"+ipport+"/zeroconf/switch", content);

                // The body is returned whatever the HTTP status, because PostAsync does not throw
                // on non-success codes.
                return await response.Content.ReadAsStringAsync();
            }
            else if (onoff == "1")
            {
                var content = new StringContent("{ \"deviceid\": \"" + deviceid + "\", \"data\": { \"switch\": \"on\" } }", Encoding.UTF8, "application/json");
                var response = await client.PostAsync("http://" + ipport + "/zeroconf/switch", content);

                return await response.Content.ReadAsStringAsync();
            }
            // Any value other than exactly "0" or "1", such as "on", sends no request.
            return "on/off must be 0 or 1";
        }
    }
}
