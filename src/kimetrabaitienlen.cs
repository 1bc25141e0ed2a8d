/*
 * Decides whether a set of card values, numbered as in giatritoname, forms a legal combination,
 * and compares two sets. kiemtradanhs chooses its checks by card count: single, pair, three or
 * four of one rank, a run of three or more ranks without twos, and three or four consecutive
 * pairs. On success it names the type in tenkt, puts the highest card value in giatri and, for two
 * or more cards, sorts the caller's list in place. kiemtraan then decides whether one single or
 * pair beats another.
 */
using UnityEngine;
using System.Collections.Generic;

public class kimetrabaitienlen : MonoBehaviour 
{
	/// <summary>
	/// giatri and tenkt are written only when a check passes, so on false they keep the caller's
	/// values.
	/// </summary>
	public bool kiemtradanhs (List<int> listxet,ref int giatri,ref string tenkt)
	{
		bool hople=false;
		int sola=listxet.Count;
		if (sola==1)
		{
			hople=true;
			giatri=listxet[0];
			tenkt="don";	

		}
		
		
		if (sola==2)
		{
			string kytu1="";
			string kytu2="";
			
			// Two cards form a pair when their names start with the same character, that is, the
			// same rank.
			new laykytudaulistlabai().laykytudau(listxet,0,ref kytu1);
			new laykytudaulistlabai().laykytudau(listxet,1,ref kytu2);
			if (kytu1==kytu2)
			{
				listxet.Sort();
				hople=true;
				tenkt="doi";
				// After sorting, index 1 is the higher suit: 4nhep (6) with 4co (8) gives giatri
				// 8.
				giatri=listxet[1];
			}

			
		}
		
		if (sola==3)
		{
			string kytu_dau="";
			new giatritoname().toname(listxet[0],ref kytu_dau);
			if (kytu_dau!="")
			{
				kytu_dau=kytu_dau.Substring(0,1);
			}
			int dem_cungso=0;
			for (int i=0;i<listxet.Count;i++)
			{
				string kytu="";
				new giatritoname().toname(listxet[i],ref kytu);
				if (kytu!="")
				{
					kytu=kytu.Substring(0,1);
				}
				
				if (kytu==kytu_dau)
				{
					dem_cungso++;
				}
			}
			
			// Every card, the first included, must share the first card's rank character.
			if (dem_cungso==3)
			{
				listxet.Sort();
				hople=true;
				tenkt="xamco";
				giatri=listxet[2];
			}	
			
		}
		
		
		if (sola==4)
		{
			
			string kytu_dau="";
			new giatritoname().toname(listxet[0],ref kytu_dau);
			if (kytu_dau!="")
			{
				kytu_dau=kytu_dau.Substring(0,1);
			}
			int dem_cungso=0;
			
			for (int i=0;i<listxet.Count;i++)
			{
				string kytu="";
				new giatritoname().toname(listxet[i],ref kytu);
				if (kytu!="")
				{
					kytu=kytu.Substring(0,1);
				}
				
				if (kytu==kytu_dau)
				{
					dem_cungso++;
				}
			}
			
			if (dem_cungso==4)
			{
				listxet.Sort();
				hople=true;
				tenkt="tuquy";
				giatri=listxet[3];
			}	
			
		}
		

		
		// Runs from three cards up. A set of a single rank cannot pass here, because equal ranks
		// add no step.
		if (sola>=3)
		{
			List<int > list_so =new List<int>();
			int dem=0;
			bool block2=false;
			block2=false;
			
			
			for (int j=0;j<listxet.Count;j++)
			{
				string kytu="";
				new giatritoname().toname(listxet[j],ref kytu);
				
				if (kytu!="")
				{
					kytu=kytu.Substring(0,1);
				}
				
				// Cards of rank 2 are left out, so any 2 keeps dem below sola and the set is not a
				// straight.
				if (kytu!="2")
				{
					// Ten and face characters become numbers, so ranks order from 3 to 14 with the
					// ace highest.
					if (kytu=="1")
					{							
						kytu="10";
						
					}
					if (kytu=="j")
					{
						kytu="11";
						
					}
					
					if (kytu=="q")
					{
						kytu="12";
						
					}
					
					if (kytu=="k")
					{
						kytu="13";
						
					}
					
					if (kytu=="a")
					{
						kytu="14";						
					}
					
					list_so.Add(int.Parse(kytu));	
					
					block2=true;
				}
			}
			
			// With fewer than two cards other than 2, dem stays 0 and the run fails.
			if (block2 && list_so.Count>1)
			{
				list_so.Sort();
				for (int i=0;i<list_so.Count-1;i++)
				{
					// Only steps of exactly one are counted. A repeated rank adds nothing, so 5,
					// 5, 6 gives dem 2 for 3 cards and fails.
					if (list_so[i]-list_so[i+1]==-1)
					{
						dem++;
					}
				}
				
				// The loop counts n-1 steps for n consecutive ranks, and this adds one so a full
				// run equals sola: ranks 5, 6, 7 give 2 + 1 = 3. When dem equals sola, list_so holds
				// every card, so list_so.Count-1 is the last index.
				if (list_so[list_so.Count-1]-list_so[list_so.Count-2]==1)
				{
					dem++;
				}
				
			}
			
			if (sola==dem)
			{
				// Sorting the caller's list puts the highest-value card last, and that card
				// becomes giatri.
				listxet.Sort();
				tenkt="sanh";
				giatri=listxet[list_so.Count-1];
				hople=true;
			}
		}
		
		// Six cards are checked for three pairs of consecutive ranks, each rank read from the
		// first character of the card name.
		if (sola==6)
		{
			print ("xet3thong");
			string s1="";
			string s2="";
			bool thong=false;
			List<string> list_hang=new List<string>();
			List<int> list_doi=new List<int>();
			for (int i=0;i<listxet.Count;i++)
			{	
				string hang="";
				new laykytudaulistlabai().laykytudau(listxet,i,ref hang);
				if (hang=="1")
				{							
					hang="10";					
				}
				if (hang=="j")
				{
					hang="11";					
				}
				
				if (hang=="q")
				{
					hang="12";					
				}
				
				if (hang=="k")
				{
					hang="13";					
				}
				
				if (hang=="a")
				{
					hang="14";					
				}
				list_hang.Add(hang);		
				
			}
			
			
			
			int sodoi=0;
			for (int i=0;i<list_hang.Count;i++)
			{
				
				for (int j=i+1;j<list_hang.Count;j++)
				{
					if (list_hang[i]==list_hang[j])
					{
						
						sodoi++;
						list_doi.Add(int.Parse(list_hang[i]));
						// break counts each card once against a later card of equal rank: 5, 5, 6,
						// 6, 7, 7 gives three matches and list_doi = 5, 6, 7.
						break;
					}
				}
			}
			
			
			// Exactly three matches are needed, so 6, 6, 6, 6, 7, 7 counts four and fails.
			if (sodoi==3)
			{
				list_doi.Sort();
				int v1=list_doi[0];
				int v2=list_doi[1];
				int v3=list_doi[2];
				
				// Twos read as 2, below every other rank, and never stand in a run of pairs.
				if (v1!=2 && v2-v1==1&& v3-v2==1)
				{
					thong=true;
				}
			}
			
			if (thong)
			{
				hople=true;
				
				
				listxet.Sort();
				tenkt="3doithong";
				// Index 5 is the highest of the six sorted values, so the higher suit of the top
				// pair decides.
				giatri=listxet[5];
				print (giatri);
			}
		}
		
		// Eight cards go through the same steps for four consecutive pairs and need exactly four
		// matches.
		if (sola==8)
		{
			print ("xet4thong");
			bool thong=false;
		
			List<string> list_hang=new List<string>();
			List<int> list_doi=new List<int>();
			for (int i=0;i<listxet.Count;i++)
			{	
				string hang="";
				new laykytudaulistlabai().laykytudau(listxet,i,ref hang);
				if (hang=="1")
				{							
					hang="10";					
				}
				if (hang=="j")
				{
					hang="11";					
				}
				
				if (hang=="q")
				{
					hang="12";					
				}
				
				if (hang=="k")
				{
					hang="13";					
				}
				
				if (hang=="a")
				{
					hang="14";					
				}
				list_hang.Add(hang);		
				
			}
			
			
			
			int sodoi=0;
			for (int i=0;i<list_hang.Count;i++)
			{
				
				for (int j=i+1;j<list_hang.Count;j++)
				{
					if (list_hang[i]==list_hang[j])
					{
						
						sodoi++;
						print (list_hang[i]);
						list_doi.Add(int.Parse(list_hang[i]));
						break;
					}
				}
			}
			
			
			if (sodoi==4)
			{
				list_doi.Sort();
				int v1=list_doi[0];
				int v2=list_doi[1];
				int v3=list_doi[2];
				int v4=list_doi[3];



				print (v1);
				print (v2);
				print (v3);
				print (v4);
				
				// Pairs of 9, 10, 11 and 12 (nine, ten, jack, queen) pass, and any gap fails.
				if (v1!=2 && v2-v1==1&& v3-v2==1 && v4-v3==1)
				{
					print ("dddddddd");
					thong=true;
				}
			}
			
			if (thong)
			{
				hople=true;
				
				
				
				listxet.Sort();
				tenkt="4doithong";
				// Index 7 is the highest of the eight sorted values.
				giatri=listxet[7];
				print (giatri);
			}
		}

		
		
		
		return hople;
	}
	
	/// <summary>
	/// xet becomes true only when both sets hold one card, or both hold two, and lisdanh's top card
	/// is higher than listxet's. Any other sizes leave it false.
	/// </summary>
	public void kiemtraan(List<int> listxet,List<int> lisdanh,ref bool xet )
	{
		xet=false;

		int sola_xet=listxet.Count;
		int sola_danh=lisdanh.Count;
		if (sola_xet==1 && sola_danh==1 && lisdanh[0]>listxet[0])
		{
			
			xet=true;
		}
		
		// Index 1 is the higher card only if each pair list was sorted, which kiemtradanhs does
		// when it accepts a pair.
		if (sola_xet==2 && sola_danh==2 && lisdanh[1]>listxet[1])
		{
			xet=true;
		}



		
	}
}
