using System;
using System.CodeDom.Compiler;

namespace SimpleJson
{
    /// <summary>
    ///     Provides a method for performing lightweight dynamic based serialization and deserialization.
    /// </summary>
    [GeneratedCode("simple-json", "1.0.0")]
    public interface IJsonSerializerStrategy
    {
        /// <summary>
        ///     Try to serialize the specified object into a primitive Json Object.
        /// </summary>
        /// <param name="input">The input object, can be null.</param>
        /// <param name="output">
        ///     The output object that will contain the serialized primitive Json object, can be null if the method
        ///     returns false.
        /// </param>
        /// <returns>Whether the serialization succeeded.</returns>
        bool TrySerializeNonPrimitiveObject(object input, out object output);

        /// <summary>
        ///     Deserializes the specified value and returns a deserialized object that is compatible with the specified type.
        /// </summary>
        /// <param name="value">The value to deserialize, can be null.</param>
        /// <param name="type">The type the value will be deserialized to.</param>
        /// <returns>A strongly-types object that represents the serialized value.</returns>
        object DeserializeObject(object value, Type type);
    }
}
