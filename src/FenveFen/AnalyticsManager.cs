using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Analytics;

namespace FenveFen{
	public static class AnalyticsManager {

		//limits
		const int event_name_limit = 40;


		//Call these to report an event
		public static void LogEvent(AnalyticsEvents _event, string _message = ""){
			if (_event == AnalyticsEvents.LogScreen){
				_message = _message + GetGameMode();
			}
			LogMessage("LogEvent ( "+_event+", "+ _message+" )");
			LogGoogleAnalyticsEvent(_event, _message);
			LogFirebaseEvent(_event, _message);
			LogUnityEvent(_event, _message);
		}

		public static string GetGameMode(){
			string result = string.Empty;
			int mode = 0;
			if (mode > 0){
				result = "_" + mode;
			}
			return result;
		}

		//Wrappers for services
		//===============================================================
		static void LogMessage(string message, bool error=false){
			message = "AnalyticsManager :: " + message;
			if (error){
				Debug.LogError(message);
			}else{
				if (ProjectSettingsManager.settings.analytics_manager_debug){
					Debug.Log(message);
				}
			}
		}




		static void LogFirebaseEvent(AnalyticsEvents _event, string _message){
#if firebase
			//currently not supported
#endif
		}


		static void LogGoogleAnalyticsEvent(AnalyticsEvents _event, string _message){
			if (GoogleAnalytics.Instance != null){
				string go_category = null;
				string go_action = null;
				string go_label = string.Empty;
				int go_value = 0;

				switch(_event){
				case AnalyticsEvents.LogScreen:
					GoogleAnalytics.Instance.LogScreen(_message);
					break;
				case AnalyticsEvents.Custom:
					go_category = _event.ToString();
					go_action = _message;
					break;
				case AnalyticsEvents.StartApplication:
				case AnalyticsEvents.CloseApplication:
					go_category = _event.ToString();
					go_action = _event.ToString();
					break;
				case AnalyticsEvents.OpenPub:
					go_category = "Promo";
					go_action = "OpenURL "+PromoPlugin.ServiceUtils.GetPlatformName()+": MoreGames";
					break;
				case AnalyticsEvents.OpenPromo:
					go_category = "Promo";
					go_action = "OpenURL "+PromoPlugin.ServiceUtils.GetPlatformName()+": "+_message;
					break;

				case AnalyticsEvents.LevelComplete:
					go_category = "LevelComplete";
					go_action = _message;
					break;
				}

				if (!string.IsNullOrEmpty(go_category) && !string.IsNullOrEmpty(go_action)){					
					GoogleAnalytics.Instance.LogEvent(go_category, go_action, go_label, go_value);
				}
			}
		}

		static void LogUnityEvent(AnalyticsEvents _event, string _message){
			//This is used purely by Unity Analytics, so there's no official list of events to worry about. Self-named can be done
			var unity_params = new Dictionary<string,object>(); // for unity event params
			string unity_event_name = null;

			switch(_event){
			case AnalyticsEvents.LogScreen:
				unity_event_name = _event.ToString();
				unity_params.Add("screen", _message);
				break;
			case AnalyticsEvents.Custom:
				unity_event_name = _event.ToString();
				unity_params.Add("message", _message);
				break;
			case AnalyticsEvents.StartApplication:
			case AnalyticsEvents.CloseApplication:
				unity_event_name = _event.ToString();
				break;
			case AnalyticsEvents.OpenPub:
				unity_event_name = "Promo";
				unity_params.Add("MoreGames "+PromoPlugin.ServiceUtils.GetPlatformName(), _message);
				break;
			case AnalyticsEvents.OpenPromo:
				unity_event_name = "Promo";
				unity_params.Add("OpenURL "+PromoPlugin.ServiceUtils.GetPlatformName(), _message);
				break;

			case AnalyticsEvents.LevelComplete:
				unity_event_name = _event.ToString();

				string[] parameters = _message.Split(';');
				foreach (string str in parameters){
					if (!string.IsNullOrEmpty(str)){
						int new_param=str.IndexOf(':');
						if (new_param>0 && new_param<str.Length-1){
							string param_key = str.Substring(0,new_param);
							string param_value = str.Substring(new_param+1);
							
							object param;

							//detect it's kind of value
							float floatvalue = 0;
							int intvalue = 0;
							if (int.TryParse(param_value, out intvalue)){
								param = intvalue;
								LogMessage(unity_event_name+" param "+param_key+" is int");
							}else if (float.TryParse(param_value, out floatvalue)){
								param = floatvalue;
								LogMessage(unity_event_name+" param "+param_key+" is float");
							}else{
								param = param_value;
								LogMessage(unity_event_name+" param "+param_key+" is string");
							}

							unity_params.Add(param_key, param);
						}
					}
				}
				break;
			}

			if (!string.IsNullOrEmpty(unity_event_name)){
				Analytics.CustomEvent(unity_event_name, unity_params);
			}
		}
	}
}
