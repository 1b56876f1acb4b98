/*
 * Converts a value of any type to a string and a string back to a requested type.
 */
namespace Melleno.Logic.Helpers.Interfaces
{
    public interface ISerializer
    {
        string Serialize<TData>(TData data);
        TReturn DeSerialize<TReturn>(string serializedData);
    }
}
