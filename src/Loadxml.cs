/*
 * Parses quiz XML text assets into lists of string dictionaries, one list per asset, when the
 * component starts. Each parser finds every quiz element in the document and builds a fresh
 * dictionary from its recognised child elements, keyed by element name, with the element's inner
 * text as value. It then appends that dictionary to the asset's list. One parser shape keeps only
 * question, answer and detailedanswer; the other also keeps yellowchoice, greenchoice and
 * redchoice. Start runs every loader once in a fixed order; none depends on another, but an
 * exception in one stops the ones after it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Loadxml : MonoBehaviour {

	/// <summary>
	/// Source assets for the fixed loaders; the numbering does not follow the list names, e.g.
	/// GameAsset3 feeds quizsWeek2 and GameAsset4 feeds quizsGRE.
	/// </summary>
	public TextAsset GameAsset;
	public TextAsset GameAsset2;
	public TextAsset GameAsset3;
	public TextAsset GameAsset4;
	public TextAsset GameAsset5;
	public TextAsset GameAsset6;
	public TextAsset GameAsset7;
	public TextAsset GameAsset8;
	public TextAsset GameAsset9;
	public TextAsset GameAsset10;
	public TextAsset GameAsset11;
	public TextAsset GameAsset12;
	public TextAsset GameAssetSoundQuiz;

	//Shakeout
	public TextAsset Hazards;
	/// <summary>
	/// The Shakeout assets are parsed by the two loaders that take the asset and list as
	/// parameters, not by dedicated methods.
	/// </summary>
	public TextAsset Preparedness;
	public TextAsset QuakeCatcher;
	public TextAsset RockOn;
	public TextAsset Seismology101;
	//Shakeout

	Dictionary<string, string> obj;
	/// <summary>
	/// Filled by appending, so each list holds one dictionary per quiz element in document order;
	/// running a loader a second time would add a second copy rather than replace the first.
	/// </summary>
	public List<Dictionary <string, string>> quizs = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizs2 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek2 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsGRE = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsHazard = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek3 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek4 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek5 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek6 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek7 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek8 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsWeek9 = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsSound = new List<Dictionary<string, string>> ();

	//Shakeout
	public List<Dictionary <string, string>> quizsHazards = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsPreparedness = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsQuakeCatcher = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsRockOn = new List<Dictionary<string, string>> ();
	public List<Dictionary <string, string>> quizsSeismology101 = new List<Dictionary<string, string>> ();
	//Shakeout

	// Use this for initialization
	void Start () 
	{
		// Each call reads one asset and fills one list; an unassigned asset reference makes its
		// call throw, and the remaining calls in Start do not run.
		GetQuiz();
		GetQuiz2();
		GetQuizWeek2();
		GetQuizWeek3 ();
		GetQuizWeek4 ();
		GetQuizWeek5 ();
		GetQuizWeek6 ();
		GetQuizWeek7 ();
		GetQuizWeek8 ();
		GetQuizWeek9 ();
		GetQuizGRE ();
		GetQuizHazard ();
		GetQuizSound ();

		//Shakeout
		GetQuizTrueFalse (Hazards, out quizsHazards);
		// Hazards, Preparedness and RockOn keep only the three common fields; QuakeCatcher and
		// Seismology101 also keep the colour choices.
		GetQuizTrueFalse (Preparedness, out quizsPreparedness);
		GetQuizChoice (QuakeCatcher, out quizsQuakeCatcher);
		GetQuizTrueFalse (RockOn, out quizsRockOn);
		GetQuizChoice (Seismology101, out quizsSeismology101);
		//Shakeout

	}

	//Shakeout
	public void GetQuizChoice(TextAsset xml, out List<Dictionary <string, string>> result)
	{
		
		// Parses xml into a new list assigned to result, so the caller's list is replaced, not
		// extended. Each quiz element yields one dictionary with up to six keys: question, answer,
		// yellowchoice, greenchoice, redchoice and detailedanswer.
		XmlDocument xmlDoc =new XmlDocument();
		// LoadXml throws XmlException on malformed text before result is assigned, so the field
		// passed as result keeps its previous list.
		xmlDoc.LoadXml(xml.text);
		// GetElementsByTagName matches quiz elements at any depth in document order, not only
		// children of the root.
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		result = new List<Dictionary<string, string>> ();

		foreach(XmlNode quizItems in quizGroup){
			// ChildNodes also contains text, whitespace and comment nodes; names such as #text
			// match no check below and are skipped.
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			// A child element with any other name is ignored; a missing one leaves its key absent
			// rather than empty, so an indexer lookup for that key throws KeyNotFoundException.
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					// Dictionary.Add throws ArgumentException if a quiz has two question elements,
					// and the same holds for every key here. InnerText joins all text under the
					// element, so nested markup is flattened to plain text.
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			// Added even when no recognised child was found, so an empty quiz element produces an
			// empty dictionary.
			result.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizTrueFalse(TextAsset xml, out List<Dictionary <string, string>> result)
	{		
		// Same as GetQuizChoice but keeping only question, answer and detailedanswer; colour
		// choice elements are ignored like any unknown child.
		XmlDocument xmlDoc =new XmlDocument();
		xmlDoc.LoadXml(xml.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		// Assigned before the loop, so a document with no quiz elements yields an empty list.
		result = new List<Dictionary<string, string>> ();

		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			result.Add (obj);
		}//foreach quizGroup
	}//getquiz

	//Shakeout

	public void GetQuiz()
	{
	
		// Reads GameAsset into quizs. Unlike the out-parameter loaders, this and the following
		// fixed loaders append to the existing field list without clearing it.
		XmlDocument xmlDoc =new XmlDocument();
		// A malformed asset throws here, before anything is appended for it.
		xmlDoc.LoadXml(GameAsset.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");

		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			// Same key handling as GetQuizTrueFalse: only question, answer and detailedanswer are
			// kept, duplicate elements throw, and absent ones leave no key.
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			// Appended in document order, so index i in quizs is the i-th quiz element of
			// GameAsset.
			quizs.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizHazard()
	{
		
		// Reads GameAsset5 into quizsHazard, a list separate from quizsHazards, which Start fills
		// from the Hazards asset.
		XmlDocument xmlDoc =new XmlDocument();
		xmlDoc.LoadXml(GameAsset5.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsHazard.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuiz2()
	{
		
		// Reads GameAsset2 into quizs2 with the three common fields.
		XmlDocument xmlDoc =new XmlDocument();
		xmlDoc.LoadXml(GameAsset2.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizs2.Add (obj);
		}//foreach quizGroup
	}//getquiz
	
	public void GetQuizWeek2()
	{
		
		// Reads GameAsset3 into quizsWeek2 with the three common fields.
		XmlDocument xmlDoc =new XmlDocument();
		xmlDoc.LoadXml(GameAsset3.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek2.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek3()
	{
		
		// Reads GameAsset6 into quizsWeek3. This loader and those for weeks 4 to 9 also keep the
		// three colour choice fields, the same six keys as GetQuizChoice.
		XmlDocument xmlDoc =new XmlDocument();
		xmlDoc.LoadXml(GameAsset6.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				// Choice elements are optional per quiz: a quiz without them yields a dictionary
				// holding only the keys it has.
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek3.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek4()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAsset7 into quizsWeek4.
		xmlDoc.LoadXml(GameAsset7.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			// List order mirrors quiz order in the file, so positions stay the same from run to
			// run for the same asset.
			quizsWeek4.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek5()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAsset8 into quizsWeek5.
		xmlDoc.LoadXml(GameAsset8.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek5.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek6()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAsset9 into quizsWeek6.
		xmlDoc.LoadXml(GameAsset9.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek6.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek7()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAsset10 into quizsWeek7.
		xmlDoc.LoadXml(GameAsset10.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek7.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek8()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAsset11 into quizsWeek8.
		xmlDoc.LoadXml(GameAsset11.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek8.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizWeek9()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAsset12 into quizsWeek9.
		xmlDoc.LoadXml(GameAsset12.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if (quizcontent.Name == "yellowchoice")
				{
					obj.Add("yellowchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "greenchoice")
				{
					obj.Add("greenchoice", quizcontent.InnerText);
				}
				if (quizcontent.Name == "redchoice")
				{
					obj.Add("redchoice", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsWeek9.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizGRE()
	{
		
		// Reads GameAsset4 into quizsGRE, keeping only the three common fields even if the file
		// contains colour choices.
		XmlDocument xmlDoc =new XmlDocument();
		xmlDoc.LoadXml(GameAsset4.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsGRE.Add (obj);
		}//foreach quizGroup
	}//getquiz

	public void GetQuizSound()
	{
		
		XmlDocument xmlDoc =new XmlDocument();
		// Reads GameAssetSoundQuiz into quizsSound with the three common fields.
		xmlDoc.LoadXml(GameAssetSoundQuiz.text);
		XmlNodeList quizGroup=xmlDoc.GetElementsByTagName("quiz");
		
		foreach(XmlNode quizItems in quizGroup){
			XmlNodeList quizContent=quizItems.ChildNodes;  
			obj = new Dictionary<string, string>();
			foreach(XmlNode quizcontent in quizContent)
			{
				if(quizcontent.Name == "question")
				{
					obj.Add("question", quizcontent.InnerText);
				}
				if (quizcontent.Name == "answer")
				{
					obj.Add("answer", quizcontent.InnerText);
				}
				if(quizcontent.Name == "detailedanswer")
				{
					obj.Add("detailedanswer", quizcontent.InnerText);
				}
			}//foreach quizContent
			
			quizsSound.Add (obj);
		}//foreach quizGroup
	}//getquiz
}
