using UnityEngine;
/// <summary>
/// The player's saved balance of Monster Tokens.
/// </summary>
[System.Serializable]
public class CurrencyManager : MonoBehaviour
{
    private static CurrencyManager Instance;

    public static CurrencyManager GetInstance() {
        if ( Instance == null ) {
            GameObject currencyObj = new GameObject("Currency Manager");
            Instance = currencyObj.AddComponent( typeof(CurrencyManager) ) as CurrencyManager;
            DontDestroyOnLoad( currencyObj );
        }
        return Instance;
    }

    public virtual int GetAmount()
    {
        return PlayerPrefs.GetInt( "currency", 0 );
    }

    /// <summary>
    /// Saves the new balance, then tells the token displays to redraw it.
    /// </summary>
    public virtual void AddCurrency( int amount )
    {
        PlayerPrefs.SetInt( "currency", GetAmount() + amount );
        NotificationCenter.DefaultCenter().PostNotification( "OnUpdateTokenDisplay" );
    }
}
