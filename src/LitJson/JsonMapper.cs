/*
 * Declares internal support types for JSON mapping: a Condition enum, a PropertyMetadata struct
 * holding a member, a field flag and a type, and delegates where import and export each have an
 * internal object-typed form and a public generic form, plus a factory for IJsonWrapper.
 */
using System;
using System.Reflection;


namespace LitJson
{
        internal enum Condition
        {
            InArray,
            InObject,
            NotAProperty,
            Property,
            Value
        }

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }

    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);

    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    public delegate IJsonWrapper WrapperFactory    ();
}
