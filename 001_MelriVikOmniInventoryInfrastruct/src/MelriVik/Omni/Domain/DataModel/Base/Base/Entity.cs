namespace MelriVik.Omni.Domain.DataModel.Base.Base
{
    /// <summary>
    /// Base of the domain entities that are known by a string id.
    /// </summary>
    public abstract class Entity
    {
        protected Entity()
        {
        }

        protected Entity(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
    }
}
