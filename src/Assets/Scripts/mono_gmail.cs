/*
 * Sends one plain SMTP mail giving how many times logging failed, with the player's name, ID,
 * encounter count and active edition from Globe, then destroys its own object whether the send
 * worked or threw; success or the exception message goes to Globe's text report.
 */
using System;
using System.Net.Mail;
using UnityEngine;

public class mono_gmail : MonoBehaviour {

	public string smtpHost = "localhost";
	public int smtpPort = 25;
	public string mailFrom = "game@rehearsalsandreturns.example";
	public string mailTo = "alerts@rehearsalsandreturns.example";

	//an alert mail when logging the player's actions keeps failing
	public void PublicMonoGmail(int count) {
		try {
			MailMessage mail = new MailMessage(mailFrom, mailTo);
			mail.Subject = "Rehearsals and Returns: " + count + " failed logs";
			mail.Body = "LogPlayerAction failed " + count + " times.\nPlayer: " + Globe.playerName + " (ID " + Globe.playerID + ")\nEncounters: " + Globe.encounterCount + "\nEdition: " + Globe.editionActive;
			using (SmtpClient smtp = new SmtpClient(smtpHost, smtpPort)) {
				// Milliseconds, so five seconds.
				smtp.Timeout = 5000;
				smtp.Send(mail);
			}
			Globe.UpdateTextReport("alert mail sent: " + count + " failed logs");
		} catch (Exception e) {
			Globe.UpdateTextReport("alert mail failed: " + e.Message);
		}
		Destroy(gameObject);
	}
}
