/*
 * Composes a result image: generateImage picks a random background and the drillers entry at index
 * PlayerControl.lastLostWith. CombineTextures then copies the background into a fresh texture and
 * alpha-blends onto it, in this order: the driller, ss_logo, a locale-chosen band of score, and
 * the digits of Refs.score. The result is encoded as PNG and written to DrillUp.png in
 * Application.persistentDataPath, replacing any earlier file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class CombinePicture : MonoBehaviour {

	public List<Texture2D> backgrounds;
	public List<Texture2D> drillers;
	public Texture2D ss_logo;
	public Texture2D score;
	Texture2D BackgroundTex;
	Texture2D ForegroundTex;
	public Texture2D numbers;
	Texture2D newTex;

	public void generateImage()
	{
		BackgroundTex = backgrounds [Random.Range (0, backgrounds.Count)];
		ForegroundTex = drillers [PlayerControl.lastLostWith];

		// Sized from the background so that the SetPixels copy in CombineTextures matches in pixel
		// count.
		newTex = new Texture2D (BackgroundTex.width, BackgroundTex.height, TextureFormat.ARGB32, false);
		CombineTextures (newTex, BackgroundTex, ForegroundTex);
	}

	
	void CombineTextures (Texture2D newTexture, Texture2D Background, Texture2D Overlay)
	{
		newTexture.SetPixels (Background.GetPixels ());

		for (int i = 0; i<Overlay.height; i++)
		{
			for (int j=0; j<Overlay.width; j++)
			{
				// Every layer blends the same way: the source color, alpha included, is scaled by
				// its alpha, and the destination is weighted by one minus that scaled alpha. At
				// alpha 0.5 the source adds half its color and the destination keeps 0.75 of its
				// own.
				Color tempcol1 =  Overlay.GetPixel (j, i) *  Overlay.GetPixel (j, i).a;


				// Places the driller's bottom-left corner at pixel (81, 64), since texture
				// coordinates start at the bottom-left.
				Color tempcol2 = newTexture.GetPixel (j + 81, i + 64) *  (1 - tempcol1.a);

				newTexture.SetPixel (j + 81, i + 64, tempcol2 + tempcol1);
			}
		}

		
		for (int i=0; i<ss_logo.height; i++)
		{
			for (int j=0; j<ss_logo.width; j++)
			{
				
				Color tempcol1 =  ss_logo.GetPixel (j, i) *  ss_logo.GetPixel (j, i).a;
				

				
				Color tempcol2 =  newTexture.GetPixel (j, i) * (1 - tempcol1.a);
				
				newTexture.SetPixel (j, i, tempcol2 + tempcol1);
			}
		}


		AndroidJavaClass localeBuilder = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject myLocale = localeBuilder.CallStatic<AndroidJavaObject>("getDefault");
		// Builds language, underscore, country from the Android default Locale.
		string language = (myLocale.Call<string>("getLanguage") + "_" + myLocale.Call<string>("getCountry"));

		// Each branch copies one row band of score to x 561, shifted so it lands near row 228; for
		// example, rows 65..128 plus 163 give rows 228..291. The first match wins, and unmatched
		// locales use the same band as fr.
		if (language == "fr" || language == "fr_FR" || language.Contains("fr_"))
		{
			for (int i = 193; i < score.height; i++)
			{
				for (int j = 0; j < score.width; j++)
				{
					
					Color tempcol1 = score.GetPixel (j, i) * score.GetPixel (j, i).a;


					Color tempcol2 = newTexture.GetPixel (j + 561, i + 35) * (1 - tempcol1.a);
					
					newTexture.SetPixel (j + 561, i + 35, tempcol2 + tempcol1);
				}
			}
		}
		else if (language == "zh_Hans" || language.Contains("zh_") || language =="zh_Hans_CN" || language.Contains("zh_Hans_"))
		{
			for (int i = 6; i <= 64; i++)
			{
				for (int j = 0; j < score.width; j++)
				{
					
					Color tempcol1 = score.GetPixel (j, i) * score.GetPixel (j, i).a;
					
					
					Color tempcol2 = newTexture.GetPixel (j + 561, i + 227) * (1 - tempcol1.a);
					
					newTexture.SetPixel (j + 561, i + 227, tempcol2 + tempcol1);
				}
			}
		}
		else if (language == "pt_PT" || language.Contains("pt_PT") || language ==  "pt_BR" || language ==  "pt" || language.Contains("pt_BR"))
		{
			for (int i = 129; i <= 192; i++)
			{
				for (int j = 0; j < score.width; j++)
				{
					
					Color tempcol1 = score.GetPixel (j, i) * score.GetPixel (j, i).a;
					
					
					Color tempcol2 = newTexture.GetPixel (j + 561, i + 99) * (1 - tempcol1.a);
					
					newTexture.SetPixel (j + 561, i + 99, tempcol2 + tempcol1);
				}
			}
		}
		else if (language == "lt" || language == "lt_LT" || language.Contains("lt_"))
		{
			for (int i = 65; i <= 128; i++)
			{
				for (int j = 0; j < score.width; j++)
				{
					
					Color tempcol1 = score.GetPixel (j, i) * score.GetPixel (j, i).a;
					
					
					Color tempcol2 = newTexture.GetPixel (j + 561, i + 163) * (1 - tempcol1.a);
					
					newTexture.SetPixel (j + 561, i + 163, tempcol2 + tempcol1);
				}
			}
		}
		else
		{
			for (int i = 193; i < score.height; i++)
			{
				for (int j = 0; j < score.width; j++)
				{
					
					Color tempcol1 = score.GetPixel (j, i) * score.GetPixel (j, i).a;
					
					
					Color tempcol2 = newTexture.GetPixel (j + 561, i + 35) * (1 - tempcol1.a);
					
					newTexture.SetPixel (j + 561, i + 35, tempcol2 + tempcol1);
				}
			}
		}
			
		string s = Refs.score.ToString ();
		// Centers the digits in the area right of column 352: width 1024 and score 123 give
		// (1024-352-171)/2 = 250, so x starts at 602.
		int x = 352 + ( Background.width-352-57*s.Length)/2;
		for (int i=0; i< s.Length; i++)
		{
			int skaitmuo = int.Parse ( s[i].ToString());
			// Digit d occupies columns d*57 through d*57+56 of the numbers strip.
			int pirmas = skaitmuo*57;
			int antras = skaitmuo*57+57;
			for (int j=0; j<numbers.height; j++)
			{
				for (int k=pirmas; k<antras; k++)
				{
					Color tempcol1 =  numbers.GetPixel (k, j) *  numbers.GetPixel (k, j).a;
					
					Color tempcol2 =  newTexture.GetPixel (x+k-pirmas, j + 109) * (1 - tempcol1.a);
					
					newTexture.SetPixel (x+ (k-pirmas), j + 109, tempcol2 + tempcol1);
				}
			}
			x+=57;
		}

		newTexture.Apply ();
		
		var bytes = newTexture.EncodeToPNG();
		// The file name is fixed, so each call overwrites the last image.
		File.WriteAllBytes(Application.persistentDataPath + "/DrillUp.png", bytes);
	}

}
