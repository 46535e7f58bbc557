/// <summary>
/// Holds no state, and both constructors do nothing with their input.
/// </summary>
public class LayerProperty
{
    public LayerProperty() { }
    public LayerProperty(JSONObject jsonObject) { }
}
