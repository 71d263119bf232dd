/*
 * Coroutines for the store's social rows, submitting a crew motto, and scheduling an asynchronous
 * raid opponent. Each store action sets an in-memory pressed flag, saves a persistent flag, waits
 * one frame and then hides its row. Motto submission posts a signed form and changes the local
 * crew only when the server replies "1". Raid grabbing either resets a stored raid whose time has
 * passed or, when the counter equals its target, fetches an opponent and saves it with a random
 * future time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public partial class Game : MonoBehaviour
{
	IEnumerator StoreRatePressed()
	{
		// The flag is set before the yield, so a repeated press cannot rate or pay out twice.
		if (!StoreRatePressedYet)
		{
			StoreRatePressedYet = true;

			Saver.Set("HasRated2", true);
			Saver.Save();

			Menu.Rate();

			yield return null;

			StoreRowRate.SetActive(false);
		}
		yield return null;
	}

	IEnumerator StoreFacebookPressed()
	{
		if (!StoreFacebookPressedYet)
		{
			StoreFacebookPressedYet = true;

			Saver.Set("FacebookFollow", true);
			Saver.Save();

			// Mathf.Round rounds halves to even, so a tuned payout of 2.5 gives 2.
			AddCurrency((int)Mathf.Round(Menus.Tune("TuneStoreActionPayout")));

			Application.OpenURL("http://facebook.com/examplestudio");

			yield return null;

			StoreRowFacebook.SetActive(false);
			// The second follow row appears only after the first follow action.
			StoreRowTwitter.SetActive(true);
		}
		yield return null;
	}

	IEnumerator StoreTwitterPressed()
	{
		if (!StoreTwitterPressedYet)
		{
			StoreTwitterPressedYet = true;

			Saver.Set("TwitterFollow", true);
			Saver.Save();

			AddCurrency((int)Mathf.Round(Menus.Tune("TuneStoreActionPayout")));

			Application.OpenURL("http://twitter.com/examplestudio");

			yield return null;

			StoreRowTwitter.SetActive(false);
		}
		yield return null;
	}

	IEnumerator CrewMottoSubmitComplete()
	{
		WWWForm PostData = new WWWForm();
		// Privacy is sent as 1 when the toggle is on, otherwise 0.
		int privacy = 0;
		if (CrewMottoPrivacy.isOn) privacy = 1;
		string motto = Menus.NEscapeURL(CrewMottoSubmitBox.text);
		// The hash covers the escaped motto and privacy flag exactly as they are posted below.
		string signature = Menus.Hash(Menus.Hash("HASH_SALT_1" + Settings.DeviceID + "HASH_SALT_2") + "HASH_SALT_3" + Menus.Hash(motto + "HASH_SALT_4" + privacy.ToString()));
		PostData.AddField("DeviceID", Settings.DeviceID);
		PostData.AddField("CrewID", Saver.GetInt("CrewID").ToString());
		PostData.AddField("CrewPrivacy", privacy.ToString());
		PostData.AddField("CrewMotto", motto);
		PostData.AddField("scra", signature);

		WWW www = new WWW("http://gameserver.example/System/FootballClicker/CrewMottoP.php", PostData);
		yield return www;

        print(www.text);
		CrewMottoMenu.SetActive(false);
		// Only a change the server took is kept; the unescaped text is stored.
		if (string.IsNullOrEmpty(www.error) && www.text == "1")
		{
			YourCrew.IsPrivate = CrewMottoPrivacy.isOn;
			YourCrew.Motto = CrewMottoSubmitBox.text;
		}
		CrewMineShowMotto();
		yield return null;
	}

	IEnumerator AsyncRaidDataGrab()
	{
		if (Saver.Get("NextRaidData") != "")
		{
			// A raid scheduled an hour ago gives 3600 seconds, which is above 0, so it is reset.
			if (DateTime.Now.Subtract(Saver.GetDate("NextRaidTime")).TotalSeconds > 0) ResetAsyncRaid();
		}
		else
		{
			int Target = 45;
			if (TotalWeek() == 0) AsyncRaidDataGrabCounter = 0;
			if (AsyncRaidDataGrabCounter == Target)
			{
				print ("grabit");
				// Setting -120 puts the next attempt 165 counts away, even if this request fails.
				AsyncRaidDataGrabCounter = -120;
				WWWForm form = new WWWForm();
				form.AddField("DeviceID", Settings.DeviceID);
				WWW www = new WWW("http://gameserver.example/System/FootballClicker/FindOpponent.php", form);
				yield return www;
				if (string.IsNullOrEmpty(www.error)) {
				print (www.text);
					string[] fields = Regex.Split(www.text, "`");
					// The reply must split into exactly five backtick-separated fields with "1"
					// first; the raw text is what gets saved.
					if (fields.Length == 5 && fields[0] == "1") {
						ClearRaidNotification();
						// Random.Range gives 86400 to 259199 seconds (one to three days) before
						// scaling. For example, 100000 with a tune of 0.5 gives 50000, and the int
						// cast truncates any fraction.
						int delay = (int)(UnityEngine.Random.Range(86400, 259200) * Menus.Tune("TuneAsyncRaidNotification"));
						Saver.Set("NextRaidData", www.text);
						// DateTime.Now is read again here and in the print, so the logged time can
						// differ slightly from the stored one.
						Saver.Set("NextRaidTime", DateTime.Now.AddSeconds(delay).ToString());
						print("Schedule raid for " + DateTime.Now.AddSeconds(delay).ToString());
						Saver.Save();
					}
				}
			}
		}
		yield return null;
	}
}
