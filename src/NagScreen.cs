/*
 * Persists across scenes and, each time the scene named m_playAdvertOnScene is entered while
 * online, downloads '^'-separated key/value text from m_nagDataURL. The doa-version value drives
 * an update reminder. The other keys fill the advert id, the image and app URLs, and the show
 * flag. If the advert is enabled, has an app URL and an image URL, and its id differs from the one
 * in PlayerPrefs, the image is downloaded and, if it is 1024x720, NagScene is loaded. NagScene
 * then reads the image, the app URL and the scene to return to through the getters.
 */
using UnityEngine;
using System.Collections;

public class NagScreen : MonoBehaviour
{
	/// <summary>
	/// Overwritten only when the data holds a nagshow value, so a failed or partial download leaves
	/// the earlier value in place.
	/// </summary>
	private bool			m_nagShow				= false;
	public bool				m_debug					= true;	
	public string			m_nagDataURL			= string.Empty;
	private string			m_nagID					= string.Empty;
	
	private string			m_nagImageURLAndroid	= string.Empty;
	private string			m_nagImageURLiOS		= string.Empty;
	private string			m_nagImageURLOther		= string.Empty;
	private Texture2D		m_nagAdvert				= null;
	
	private string			m_nagAppURLAndroid		= string.Empty;
	private string			m_nagAppURLiOS			= string.Empty;
	private string			m_nagAppURLOther		= string.Empty;
	
	/// <summary>
	/// Scene that was active when the check started. The Close button in NagScene loads it again.
	/// </summary>
	private string			m_lastSceneName		= string.Empty;
	private string			m_nagSceneName			= "NagScene";

	public 	string			m_playAdvertOnScene		= "MainMenu1";
	/// <summary>
	/// True until a check starts during the current stay in the trigger scene. FixedUpdate sets it
	/// back to true in any other scene.
	/// </summary>
	private	bool			m_init					= true;
	/// <summary>
	/// Once true, FixedUpdate never starts another check for the life of this object. It is set
	/// after any image download, whatever its size.
	/// </summary>
	private bool			m_nagDisabled			= false;
	
	private bool			m_isConnectedToInternet	= false;
	
	public Texture2D GetImage()
	{
		return m_nagAdvert;
	}

	public string GetLastScene()
	{
		return m_lastSceneName;
	}
	
	public bool IsConnectedToInternet()
	{
		return m_isConnectedToInternet;
	}

	/// <summary>
	/// Only ever sets the flag to true. Start is its only caller here, so reachability is sampled
	/// once.
	/// </summary>
	public void RefreshCheckInternetConnection()
	{
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork || iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork)
		{
			m_isConnectedToInternet = true;
		}
		
		if (m_debug)
		{
			print("m_isConnectedToInternet: " + m_isConnectedToInternet);
		}
	}
	
	/// <summary>
	/// Returns a fixed name. GetAppURL and CheckNagData compare against it to choose between the
	/// iOS, Android and Other fields.
	/// </summary>
	private string PlatformIs()
	{
		return "iOS";
	}
	
	public string GetAppURL()
	{
		if (PlatformIs() == "iOS")
		{
			if (m_debug)
			{
				print("using 'iOS' App URL = " + m_nagAppURLiOS);
			}
	
			return m_nagAppURLiOS;
		}
		else if (PlatformIs() == "Android")
		{
			if (m_debug)
			{
				print("using 'Android' App URL = " + m_nagAppURLAndroid);
			}
	
			return m_nagAppURLAndroid;
		}
		else
		{
			if (m_debug)
			{
				print("using 'Other' App URL = " + m_nagAppURLOther);
			}
	
			return m_nagAppURLOther;
		}
	}
	
	private IEnumerator CheckNagData()
	{
		WWW www = new WWW(m_nagDataURL);
		// Suspends the coroutine until the download finishes or fails.
		yield return www;
		if (www.error != null)
		{	
			if (m_debug)
			{
				print("www.error: " + www.error);
			}
		}
		else
		{
			string textBody = www.text;
			if (textBody == string.Empty)
			{
				if (m_debug)
				{
					print("page error - EMPTY STR");
				}
			}
			else if (textBody[0].ToString() == "<")
			{
				if (m_debug)
				{
					print("page error - 404");
				}
			}
			else
			{
				if (m_debug)
				{
					print("textBody: " + textBody);
				}
				
				if (textBody != string.Empty)
				{	
					// Tokens alternate between key and value. For example, "nagid^7^nagshow^true"
					// sets m_nagID to "7" and m_nagShow to true. A known key name is taken as a
					// key only when no key is pending. Otherwise it is treated as a value.
					string[] strings = textBody.Split('^');

					string strKey = string.Empty; 
					string strValue = string.Empty;
					
					foreach (string tmpStr in strings)
					{
						if (tmpStr == "doa-version" || tmpStr == "doa-version-android" ||
					tmpStr == "nagid" || tmpStr == "nagimageandroid" || tmpStr == "nagappandroid" || 
					tmpStr == "nagimageios" || tmpStr == "nagappios" || tmpStr == "nagimageother" || 
					tmpStr == "nagappother" || tmpStr == "nagshow")
						{
							if (strKey == string.Empty)
							{
								strKey = tmpStr;
								if (m_debug)
								{
									print("strKey: " + strKey);
								}
								continue;
							}
						}
						
						// Runs only when a ConstantObj-tagged object exists. The comparison
						// version is the PlayerPrefs entry under "doa-version" if present,
						// otherwise ConstantObj.m_version.
						if (strKey == "doa-version")
						{
							GameObject constantObj = GameObject.FindWithTag("ConstantObj");
							if (constantObj)
							{
								strValue = tmpStr;
								if (m_debug)
								{
									print("strValue: " + strValue);
								}
							
								string version = constantObj.GetComponent<ConstantObj>().m_version;
								string playerPrefVersionReminderStr = "versionReminderCount";
								if (PlayerPrefs.HasKey(strKey))
								{
									version = PlayerPrefs.GetString(strKey);	
								}
								
								
								if (version != strValue)
								{
									float reminderCount = 0.0f;
									float reminderCountMax = 5.0f;
									
									if (PlayerPrefs.HasKey(playerPrefVersionReminderStr))
									{
										reminderCount = PlayerPrefs.GetFloat(playerPrefVersionReminderStr);
									}
									// Counts every mismatch, so the notification shows on counts 1
									// to 5 and stays silent from the sixth check on, until the
									// versions match and the count resets to 0.
									reminderCount++;
									
									if (reminderCount <= reminderCountMax)
									{
										GameObject notificationObj = GameObject.FindWithTag("NotificationObj");
										if (notificationObj)
										{
											notificationObj.GetComponent<NotificationObj>().SetText("A newer version of Dead on Arrival is now available!");
											notificationObj.GetComponent<NotificationObj>().Display(true, 5.0f);
										}
									}
									
									PlayerPrefs.SetFloat(playerPrefVersionReminderStr, reminderCount);
									
									if (m_debug)
									{
										print(playerPrefVersionReminderStr + ": " + reminderCount);
									}
								}	
								else 
								{
									PlayerPrefs.SetFloat(playerPrefVersionReminderStr, 0);
									if (m_debug)
									{
										print(playerPrefVersionReminderStr + ": RESET");
									}
								}
							}
						}	
						else if (strKey == "nagid")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagID = strValue;
						}
						else if (strKey == "nagimageandroid")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagImageURLAndroid = strValue;
						}
						else if (strKey == "nagappandroid")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagAppURLAndroid = strValue;
						}
						else if (strKey == "nagimageios")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagImageURLiOS = strValue;
						}
						else if (strKey == "nagappios")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagAppURLiOS = strValue;
						}
						else if (strKey == "nagimageother")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagImageURLOther = strValue;
						}
						else if (strKey == "nagappother")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							m_nagAppURLOther = strValue;
						}
						else if (strKey == "nagshow")
						{
							strValue = tmpStr;
							if (m_debug)
							{
								print("strValue: " + strValue);
							}
							
							// Accepts "true" or "false" in any letter case. Any other text throws,
							// which ends the check.
							m_nagShow = bool.Parse(strValue);
						}
						
						// Clears the key after every non-key token, including tokens that matched
						// no known key, so the next token is read as a key again.
						strKey = string.Empty;
					}
				}
			}
		}
		
		if (!m_nagShow)
		{
			if (m_debug)
			{
				print("Do nothing as the advert is set to FALSE, see if it is TRUE later");
			}
		}
		else
		{
			// Set only when the app URL for the current platform is non-empty. Without it, the
			// advert is not shown.
			bool appURLNotEmpty = false;
			
			if (PlatformIs() == "iOS")
			{
				if (m_nagAppURLiOS != string.Empty)
				{
					appURLNotEmpty = true;
				}
				else 
				{
					if (m_debug)
					{
						print("m_nagAppURLiOS -> the app URL being used is empty in the .php file ...");
					}
				}
			}
			else if (PlatformIs() == "Android")
			{
				if (m_nagAppURLAndroid != string.Empty)
				{
					appURLNotEmpty = true;
				}
				else 
				{
					if (m_debug)
					{
						print("m_nagAppURLAndroid -> the app URL being used is empty in the .php file ...");
					}
				}
			}
			else
			{
				if (m_nagAppURLOther != string.Empty)
				{
					appURLNotEmpty = true;
				}
				else 
				{
					if (m_debug)
					{
						print("m_nagAppURLOther -> the app URL being used is empty in the .php file ...");
					}
				}
			}
			
			// Creating the WWW starts the image download at once, before the seen-id check below.
			WWW wwwImage = null;
			
			if (m_nagShow)
			{
				if (PlatformIs() == "iOS")
				{
					if (m_nagImageURLiOS != string.Empty)
					{
						if (m_debug)
						{
							print("using 'iOS' image = " + m_nagImageURLiOS);
						}
						
						wwwImage = new WWW(m_nagImageURLiOS);
					}
					else 
					{
						if (m_debug)
						{
							print("m_nagImageURLiOS -> wwwImage is NULL due to the image URL being empty in the .php file ...");
						}
					}
				}
				else if (PlatformIs() == "Android")
				{
					if (m_nagImageURLAndroid != string.Empty)
					{
						if (m_debug)
						{
							print("using 'Android' image = " + m_nagImageURLAndroid);
						}
						
						wwwImage = new WWW(m_nagImageURLAndroid);
					}
					else 
					{
						if (m_debug)
						{
							print("m_nagImageURLAndroid -> wwwImage is NULL due to the image URL being empty in the .php file ...");
						}
					}
				}
				else
				{
					if (m_nagImageURLOther != string.Empty)
					{
						if (m_debug)
						{
							print("using 'Other' image = " + m_nagImageURLOther);
						}
						
						wwwImage = new WWW(m_nagImageURLOther);
					}
					else 
					{
						if (m_debug)
						{
							print("m_nagImageURLOther -> wwwImage is NULL due to the image URL being empty in the .php file ...");
						}
					}
				}
			}

			if (appURLNotEmpty && wwwImage != null)
			{
				// The last advert id is stored under "m_nagID". The same id means it was already
				// shown, so display is cancelled. A new id is stored before the image loads, so it
				// counts as seen even if the size check later rejects it.
				if (PlayerPrefs.HasKey("m_nagID"))
				{
					string previousID = PlayerPrefs.GetString("m_nagID");	
					
					if (m_debug)
					{
						print("PlayerPrefs.GetString(m_nagID): " + previousID + " == m_nagID: " + m_nagID);
					}
					
					if (previousID == m_nagID)
					{
						if (m_debug)
						{
							print(" -> Already seen this advert ...");
						}
						
						m_nagShow = false;
					}
					else 
					{
						if (m_debug)
						{
							print(" -> New advert not displayed yet ...");
						}
						
						PlayerPrefs.SetString("m_nagID", m_nagID);
						
						if (m_debug)
						{
							print("m_nagID STORED: " + m_nagID);
						}
					}
				}
				else 
				{
					PlayerPrefs.SetString("m_nagID", m_nagID);
					
					if (m_debug)
					{
						print("m_nagID STORED: " + m_nagID);
					}
				}
				
				if (m_nagShow)
				{
					// Waits for the image download that started earlier.
					yield return wwwImage;
					m_nagAdvert = wwwImage.texture;
					
					// Only an image of exactly 1024x720, the design size NagScene scales from, is
					// shown. Other sizes are dropped.
					if (m_nagAdvert.width != 1024 || m_nagAdvert.height != 720)
					{
						m_nagShow = false;
						m_nagDisabled = true;
					}
					else 
					{
						if (m_debug)
						{
							print("image loaded");
						}
						m_nagDisabled = true;
						// This object survives the load, so NagScene can read the image, the app
						// URL and the last scene from it.
						Application.LoadLevel(m_nagSceneName);
					}
				}
			}
		}
	}
	
	void Awake()
	{
		// Keeps this component and its downloaded state alive across scene loads. Without it,
		// NagScene could not read the advert data.
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
		if (m_debug)
		{
			print("NagScreen -> void Start()");
		}
		
		RefreshCheckInternetConnection();
	}
	
	void FixedUpdate()
	{
		// Starts at most one check per visit to the trigger scene, and only when online and not
		// disabled. For example, entering MainMenu1 starts the check and clears m_init. Leaving
		// the scene restores m_init, so returning starts a new check, unless m_nagDisabled was
		// set.
		if (!m_nagDisabled && (Application.loadedLevelName == m_playAdvertOnScene) && m_init)
		{
			if (!m_isConnectedToInternet)
			{
				return;
			}

			if (m_debug)
			{
				print("NagScreen -> Application.loadedLevelName == m_playAdvertOnScene");
			}
			
			m_lastSceneName = Application.loadedLevelName;
			StartCoroutine(CheckNagData());
           
			m_init = false;
		}
		
		// Re-arms the trigger whenever another scene, NagScene included, is loaded.
		if ((Application.loadedLevelName != m_playAdvertOnScene))
		{
			m_init = true;
		}
	}
}
