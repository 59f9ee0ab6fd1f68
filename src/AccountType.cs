/// <summary>
/// The store whose links EssentialLinks opens.
/// </summary>
public enum AccountType
{
    GooglePlay
}
