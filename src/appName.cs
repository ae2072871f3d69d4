/// <summary>
/// Three app names, in order 0 facebook, 1 instagram and 2 gooleplay.
/// </summary>
public enum appName {
	facebook, instagram, gooleplay
}
