// Stand-in for the aviation weather service's MetarJSON.php: answers the METAR reports of a data
// file that lie in the asked box, as a GeoJSON FeatureCollection. The file is read at each request.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace MetarServer
{
    /// <summary>
    /// The weather service.
    /// </summary>
    public static class Server
    {
        /// <summary>
        /// Serves until stopped: arguments PREFIX (default http://127.0.0.1:5080/) and DATA FILE
        /// (default metars.json beside the program).
        /// </summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "metars.json");
            Start(prefix, dataFile);
            Console.WriteLine($"serving {dataFile} at {prefix}gis/scripts/MetarJSON.php");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving the data file on the prefix.
        /// </summary>
        /// <returns>The listener; closing it stops the service.</returns>
        /// <param name="prefix">Prefix, such as http://127.0.0.1:5080/.</param>
        /// <param name="dataFile">Data file: a GeoJSON FeatureCollection.</param>
        public static HttpListener Start(string prefix, string dataFile)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Answer(context, dataFile);
                }
            });
            return listener;
        }

        static void Answer(HttpListenerContext context, string dataFile)
        {
            var response = context.Response;
            var query = context.Request.QueryString;
            // bbox is x1,y1,x2,y2: longitude and latitude of two opposite corners.
            double[] box = (query["bbox"] ?? "").Split(',')
                .Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN)
                .ToArray();
            if (!context.Request.Url.AbsolutePath.EndsWith("/gis/scripts/MetarJSON.php"))
            {
                response.StatusCode = 404;
            }
            else if (box.Length != 4 || box.Any(double.IsNaN))
            {
                response.StatusCode = 400;
            }
            else
            {
                try
                {
                    int priority = int.TryParse(query["priority"], out int p) ? p : int.MaxValue;
                    var features = JObject.Parse(File.ReadAllText(dataFile))["features"].Where(feature =>
                    {
                        double x = (double)feature["geometry"]["coordinates"][0];
                        double y = (double)feature["geometry"]["coordinates"][1];
                        return x >= box[0] && x <= box[2] && y >= box[1] && y <= box[3] && (int)feature["properties"]["prior"] <= priority;
                    });
                    byte[] body = Encoding.UTF8.GetBytes(new JObject { ["type"] = "FeatureCollection", ["features"] = new JArray(features) }.ToString());
                    response.ContentType = "application/json";
                    response.OutputStream.Write(body, 0, body.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    response.StatusCode = 500;
                }
            }
            response.Close();
        }
    }
}
