/*
 * Helpers for the Windows client. They read a numeric location from the front of a curve name,
 * post the current user's details to the API's requestinguser endpoint and read back a
 * RequestingUser from JSON, and show a file-open dialog. GenerateFileRequest uses the ApiBaseUri,
 * ApiKey, UserName and MaxVCodeRequests that GetUserInformation puts into a CurveUser.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using CurveHandler.PCL;
using Newtonsoft.Json;

namespace CurveHandler.Windows.Services
{
	public class Common : ICommon
	{
		public int GetLocationByCurveName(string curveName)
		{
			// Takes the text before the first hyphen, e.g. "12 - North" gives "12 " and then 12;
			// Parse throws if that part is not a number.
			return Int32.Parse(curveName.Split('-')[0].Trim());
		}

		public RequestingUser GenerateFileRequest(CurveUser curveUser)
		{
			var requestingUser = new RequestingUser();
			try
			{
				var serviceUrl = curveUser.ApiBaseUri + "requestinguser";

				var values = new NameValueCollection();

				using (var client = new System.Net.WebClient())
				{
					client.Headers[System.Net.HttpRequestHeader.Authorization] = curveUser.ApiKey;

					values.Add("apikey", curveUser.ApiKey);
				    values.Add("name", curveUser.UserName);
                    values.Add("emailaddress", curveUser.UserName);
				    values.Add("localTime", DateTime.Now.ToString());
				    values.Add("maxVCodeRequests", curveUser.MaxVCodeRequests);

				    var response = client.UploadValues(serviceUrl, "POST", values);
                    var stringResult = Encoding.UTF8.GetString(response);
                    requestingUser = JsonConvert.DeserializeObject<RequestingUser>(stringResult);
				}

			}
			catch (Exception exception)
			{
				// Any failure becomes a Message on the returned object, so callers get a result
				// instead of an exception.
				requestingUser.Message = exception.Message;
			}

			return requestingUser;
		}

		public string OpenFileDialog()
		{
			var fileLocation = string.Empty;

			var fileDialog = new OpenFileDialog();
			using (fileDialog)
			{
				fileDialog.Filter = Properties.Resources.OpenFileDialogFilter;
				fileDialog.CheckFileExists = true;
				fileDialog.CheckPathExists = true;

				var result = fileDialog.ShowDialog();

				// A cancelled or closed dialog returns an empty string.
				if (result != DialogResult.OK)
					return fileLocation;

				fileLocation = fileDialog.FileName;
			}

			return fileLocation;

		}	
	}
}
