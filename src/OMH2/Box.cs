namespace OMH2
{
    /// <summary>
    /// A breakable box on the characters' layer; a blow that takes its hp destroys it.
    /// </summary>
    public class Box : OMH2ActiveObject
    {
        public Box()
        {
            objectType = ObjectType.Box;
        }
    }
}
