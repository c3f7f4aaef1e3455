/*
 * Round-trips a string of letters, digits and ASCII punctuation through AntiCheat under a newline
 * key. It logs "OK" when the read-back string matches, and otherwise logs the string it got back.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
		string testString = "`1234567890-=~!@#$%^&*()_+'?/|,.qwertyuiop[]asdfghjkl;zxcvbnm,./QWERTYUIOP{}ASDFGHJKL:ZXCVBNM<>?";
		string stringKey = "StringKey";

		// Use this for initialization
		void Start ()
		{
				AntiCheat.encryptionKey = '\n';
					AntiCheat.SetString (stringKey, testString);
	
					Debug.Log ("String is: " + testString);
				string data = AntiCheat.GetString (stringKey);
	
					if (testString.Equals (data))
						Debug.Log ("OK");
					else {
						Debug.Log ("Error! Result string: " + data);
					}
	
	
		}
	

	
}
