/// <summary>
/// Serializable pair of module and event names plus an optional step, passed to
/// GameManager.sendCustomEvent when reporting events.
/// </summary>
[System.Serializable]
public class CustomModel
{
    public string module;
    public string mevent;
    public int step;
    public CustomModel(string module, string mevent,int step = 0) {
        this.module = module;
        this.mevent = mevent;
        this.step = step;
    }
}
