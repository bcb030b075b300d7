using UnityEngine;

public static class App {
	// Here we list any other static Classes that will to be accessed later

    public static IDataService service;
    /// <summary>
    /// Created when the App class is first used; the other fields start out null.
    /// </summary>
    public static Model model = new Model();
	public static Controller controller = null;
	public static AppUI ui = null;
}
