using System;

namespace Newtonsoft.Json
{
  /// <summary>
  /// Instructs the <see cref="T:Newtonsoft.Json.JsonSerializer"/> to serialize the public field or public read/write property value.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Interface, AllowMultiple = false)]
  public sealed class JsonConverterAttribute : Attribute
  {
    private readonly Type _converterType;

    /// <summary>
    /// Gets the type of the converter.
    /// </summary>
    /// <value>The type of the converter.</value>
    public Type ConverterType
    {
      get
      {
        return this._converterType;
      }
    }

    /// <summary>
    /// The parameter list to use when constructing the <see cref="T:Newtonsoft.Json.JsonConverter"/> described by <see cref="P:Newtonsoft.Json.JsonConverterAttribute.ConverterType"/>.
    /// If null, the default constructor is used.
    /// </summary>
    public object[] ConverterParameters { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Newtonsoft.Json.JsonConverterAttribute"/> class.
    /// </summary>
    /// <param name="converterType">Type of the <see cref="T:Newtonsoft.Json.JsonConverter"/>.</param>
    public JsonConverterAttribute(Type converterType)
    {
      // The type is checked here so ConverterType is never null.
      if (converterType == null)
        throw new ArgumentNullException("converterType");
      this._converterType = converterType;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Newtonsoft.Json.JsonConverterAttribute"/> class.
    /// </summary>
    /// <param name="converterType">Type of the <see cref="T:Newtonsoft.Json.JsonConverter"/>.</param>
    /// <param name="converterParameters">Parameter list to use when constructing the <see cref="T:Newtonsoft.Json.JsonConverter"/>. Can be null.</param>
    public JsonConverterAttribute(Type converterType, params object[] converterParameters)
      : this(converterType)
    {
      // Calling the params constructor with no extra arguments gives an empty array, not null.
      // Null is left only by the one-argument constructor or an explicit null.
      this.ConverterParameters = converterParameters;
    }
  }
}
