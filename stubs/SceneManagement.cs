// Stand-in for Unity's scene management: GameMode imports the namespace and uses nothing in it.
namespace UnityEngine.SceneManagement;

public class SceneManager { }
