/*
 * Opens the Twitter tweet page in the browser with the given text filled in, passing that text and
 * a fixed language code as URL-escaped query parameters.
 */
using UnityEngine;

/// <summary>
/// Class shares message in Twitter.
/// </summary>
public class TwitterShare : MonoBehaviour 
{
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	private string TWEET_LANGUAGE = "en";

	/// <summary>
	/// Share the specified textToDisplay.
	/// </summary>
	/// <param name="textToDisplay">Text to display.</param>
	public void Share(string textToDisplay)
	{
		Application.OpenURL (TWITTER_ADDRESS + "?text=" + WWW.EscapeURL(textToDisplay) + "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}
}
