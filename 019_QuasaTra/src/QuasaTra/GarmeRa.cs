namespace QuasaTra
{
    /// <summary>
    /// The library's push button under the name the register viewer's designer uses.
    /// </summary>
    public class GarmeRa : AlraVio.GarmeRa
    {
    }
}
