/*
 * Shared types for a JSON library. They cover the token kinds a reader reports, the value kinds a
 * wrapper can hold, the grammar symbols a parser uses, delegates for custom export, import and
 * wrapper creation, the wrapper interface, and a record that pairs a reflected member with its
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;


namespace LitJson
{
	internal enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

	internal delegate object ImporterFunc (object input);
	public delegate TValue ImporterFunc<TJson,TValue> (TJson input);

	public delegate IJsonWrapper WrapperFactory ();


	public enum JsonToken {
		None,

		ObjectStart,
		PropertyName,
		ObjectEnd,

		ArrayStart,
		ArrayEnd,

		Int,
		Long,
		Double,

		String,

		Boolean,
		Null
	}

	public enum JsonType {
		None,

		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}

	internal enum ParserToken {
		/// <summary>
		/// Starting at 65536 puts every member above the char range 0..65535.
		/// </summary>
		None = 65536,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,
		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,

		
		End,
		Epsilon
	}


	/// <summary>
	/// Combining IList and IOrderedDictionary lets one wrapper act as either a JSON array or a JSON
	/// object.
	/// </summary>
	public interface IJsonWrapper : IList, IOrderedDictionary
	{
		bool IsArray { get; }
		bool IsBoolean { get; }
		bool IsDouble { get; }
		bool IsInt { get; }

		bool IsLong { get; }
		bool IsObject { get; }
		bool IsString { get; }

		bool GetBoolean ();
		double GetDouble ();
		int GetInt ();
		JsonType GetJsonType ();
		long GetLong ();
		string GetString ();

		void SetBoolean (bool val);
		void SetDouble (double val);
		void SetInt (int val);
		void SetJsonType (JsonType type);
		void SetLong (long val);
		void SetString (string val);

		string ToJson ();
		void ToJson (JsonWriter writer);
	}

	internal struct PropertyMetadata {
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
