// Stand-in for Data Bind for Unity (Slash.Unity.DataBind.Core.Data): context, property and collection holders.
namespace Slash.Unity.DataBind.Core.Data
{
    public class Context
    {
    }

    public class Property<T>
    {
        public Property()
        {
        }

        public Property(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    public class Collection<T> : System.Collections.ObjectModel.Collection<T>
    {
    }
}
