/*
 * Declares shared framework types: a save-method choice, a random source returning ints, and a
 * serializable named volume setting.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using strange.extensions.mediation.impl;

namespace QuadaTix.Framework
{
    public enum SaveMethod
    {
        None,
		Xml,
        BinaryCrypt,
        TextAsset
    }
		
	public interface IRandomGenerator
	{
		int Next();
	}

    [Serializable]
    public struct AudioVolume
    {
        public string Name;

        /// <summary>
        /// Range makes the Unity inspector show Volume as a 0-to-1 slider; it does not clamp values
        /// assigned from code.
        /// </summary>
        [Range(0f, 1f)]
        public float Volume;
    }
}
