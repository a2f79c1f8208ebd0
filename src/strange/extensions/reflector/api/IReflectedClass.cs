using System;
using System.Reflection;
using System.Collections.Generic;

namespace strange.extensions.reflector.api
{
    /// <summary>
    /// Reports back the values that are injected to one class (setters, constructors, etc)
    /// </summary>
	public interface IReflectedClass
	{
		/// <summary>
		/// Each property has a lowercase twin below; both sets belong to the contract, so an
		/// implementer must provide both.
		/// </summary>
		ConstructorInfo Constructor{get;set;}
		Type[] ConstructorParameters{get;set;}
		MethodInfo[] PostConstructors{get;set;}
		KeyValuePair<Type,PropertyInfo>[] Setters{get;set;}
		object[] SetterNames{get;set;}
		bool PreGenerated{get;set;}

		//DEPRECATED
		ConstructorInfo constructor{ get; set; }
		Type[] constructorParameters {get; set;}
		MethodInfo[] postConstructors {get; set;}
		KeyValuePair<Type, PropertyInfo>[] setters {get; set;}
		object[] setterNames {get;set;}
		bool preGenerated{get;set;}
	}
}
