/*
 * Describes a wave read from XML: wave info with named formations and the ship references they
 * use, plus duration and rail-ignore attributes. WaveDef derives from StateScriptableObjectDef and
 * answers its GetDefOfSameType through SyderRetroDef's wave cache, so waves named by other waves
 * are loaded once and shared. The rail list is parsed from a comma-separated attribute on first
 * use and kept. Ship references are split on every read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using SyderThings;

namespace SyderRetro
{
	public class WaveDef: StateScriptableObjectDef
	{
		public static string WAVEDEFNAME = "wave";
		public static string ABSOLUTECHUNK = "absoluteChunk";
		public static string RELATIVECHUNK = "relativeChunk";
		public static string POWERUP = "powerUp";
		public static string DIRECTION = "direction";
		public static string FIRSTSTATE = "firstState";
		
		public static string PING = "ping";
		public static string PINGSHIP = "pingShipIndex";
		public static string ISTARGET = "target";
		public static string ISTARGETSHIP = "targetShipIndex";
		public static string TARGETNAME = "targetName";

		[XmlElement("WaveInfo")]
		public WaveInfoDef info;
		[XmlAttribute("IgnoreInWavesCount")]
		public bool ignoreInWavesCount;
		
		[XmlAttribute("IgnoreRails")]
		public string ignoreRailsString = string.Empty;
		[XmlIgnore]
		protected List<string> _ignoreRails;
		
		/// <summary>
		/// Parsed on the first read and kept, so later changes to ignoreRailsString are not seen.
		/// "r1,r2" gives [r1, r2], and the default empty string gives one empty entry. " * " gives
		/// [" * "] and also sets ignoreAllRails.
		/// </summary>
		[XmlIgnore]
		public List<string> ignoreRails{
			get{
				if (_ignoreRails == null){
					string[] wordsToIgnore = ignoreRailsString.Split(new char[1]{','});
					_ignoreRails = new List<string>(wordsToIgnore);
					if ( ignoreRailsString.Trim() == "*"){
						ignoreAllRails = true;
					}
				}
				
				return _ignoreRails;
			}
		}
		/// <summary>
		/// Set here only by the first ignoreRails read, so it stays false until ignoreRails has
		/// been accessed once.
		/// </summary>
		[XmlIgnore]
		public bool ignoreAllRails;
		[XmlAttribute("Duration")]
		public string duration;
		[XmlAttribute("CheckLifetimeFromPlayerContact")]
		public bool durationCheckOnlyIfAlreadyViewed;

		/// <summary>
		/// The returned wave comes back loaded and initialized, and the same object is returned for
		/// the same normalized name.
		/// </summary>
		protected override StateScriptableObjectDef GetDefOfSameType(string defName){
			return SyderRetroDef.Self.GetWaveDef(defName);
		}

	}
	
	[XmlType("WaveInfo")]
	public class WaveInfoDef {
		
		[XmlArray("Formations")]
		[XmlArrayItem("Formation")]
		public FormationDef[] formations;

		[XmlElement("Ship")]
		public ShipRefDef shipRef;

		/// <summary>
		/// Compares ID with fname, ignoring case and surrounding spaces, and returns the first
		/// match or null. If formations or any ID checked is null, this throws.
		/// </summary>
		public FormationDef GetFormatioByName( string fname ){
			foreach ( FormationDef fDef in formations ){
				if ( fDef.ID.ToLower().Trim() == fname.ToLower().Trim())
					return fDef;
			}
			return null;
		}
	}
	
	public class FormationDef {



		public const string PARAM_CAPITALSHIPNAME = "CapitalGameObjectName";
		public const string PARAM_PARENTGAMEOBJECTNAME = "ParentGameObjectName";
		public const string PARAM_PLACEHOLDERPREFIX = "PlaceHolderName";
		public const string PARAM_VERTICAL_POSITION = "VerticalPosition";
		
		public const string PARAM_CIRCLE_RADIUS = "CircleRadius";
		public const string PARAM_CIRCLE_DEGREE = "CircleDegree";
		public const string PARAM_CIRCLE_ANGLE = "CircleAngle";
		public const string PARAM_CIRCLE_DIRECTION = "CircleDirection";
		
		public const string PARAM_FORMATION_DISTANCE = "FormationDistance";
		public const string PARAM_FORMATION_DX = "FormationDX";
		public const string PARAM_FORMATION_DY = "FormationDY";
		public const string PARAM_FORMATION_COLSIZE = "FormationColSize";
		public const string PARAM_FORMATION_OFFSET = "FormationOffset";
		public const string PARAM_FORMATION_OFFSETX = "FormationOffsetX";
		public const string PARAM_FORMATION_OFFSETY = "FormationOffsetY";
		public const string PARAM_FORMATION_RANDOM_DX = "FormationRandomDX";
		public const string PARAM_FORMATION_RANDOM_DY = "FormationRandomDY";
		public const string PARAM_FORMATION_SCALEMIN = "ScaleMin";
		public const string PARAM_FORMATION_SCALEMAX = "ScaleMax";
		public const string PARAM_FORMATION_SCALEHEALTH = "ScaleHealth";

		[XmlAttribute("ID")]
		public string ID;
		
		[XmlAttribute("Template")]
		public string TemplateName;
		
		/// <summary>
		/// XmlSerializer keeps field initializers when an attribute is absent. A formation without
		/// TemplateParams therefore has an empty string, and one without ForcePosition gets true.
		/// </summary>
		[XmlAttribute("TemplateParams")]
		public string TemplateParamsString = string.Empty;
		
		[XmlAttribute("ForceDirection")]
		public string ForceDirection;
		
		[XmlAttribute("LockScroll")]
		public string LockScroll;
		
		[XmlAttribute("ForcePosition")]
		public bool ForcePosition = true;
		
		[XmlAttribute("Movement")]
		public string MovementName;

		[XmlElement("Attributes")]
		public AttributeGroupDef attributes;
	}






	public class ShipRefDef{
		[XmlAttribute("Ref")]
		public string shipName;

		/// <summary>
		/// Splits Ref on commas with no trimming and builds a new array on each read. "A,B" gives
		/// [A, B], and a missing Ref throws.
		/// </summary>
		[XmlIgnore]
		public string[] ships{
			get{
				return shipName.Split(new char[1]{','});
			}
		}

		[XmlElement("Qty")]
		public ShipAttribute qty;
		
	}
}
