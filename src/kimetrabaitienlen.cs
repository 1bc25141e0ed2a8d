using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ranks are compared by the first character of the card name, so suits are ignored when grouping.
/// </summary>
public class kimetrabaitienlen : MonoBehaviour 
{
	/// <summary>
	/// Returns whether listxet is a valid play, setting giatri to the highest card value and tenkt
	/// to the kind. Each matching branch sorts listxet in place, so the caller's list comes back
	/// ordered. For three or more cards, values must be in 1 to 52, or an empty name reaches
	/// int.Parse and throws FormatException.
	/// </summary>
	public bool kiemtradanhs (List<int> listxet,ref int giatri,ref string tenkt)
	{
		bool check1=false;
		int kq=listxet.Count;
		if (kq==1)
		{
			check1=true;
			giatri=listxet[0];
			tenkt="don";	

		}
		
		
		if (kq==2)
		{
			string gt="";
			string g2="";
			
			new laykytudaulistlabai().laykytudau(listxet,0,ref gt);
			new laykytudaulistlabai().laykytudau(listxet,1,ref g2);
			// The same first character means the same rank. After sorting, index 1 is the higher
			// card.
			if (gt==g2)
			{
				listxet.Sort();
				check1=true;
				tenkt="doi";
				giatri=listxet[1];
			}

			
		}
		
		if (kq==3)
		{
			string f1="";
			new giatritoname().toname(listxet[0],ref f1);
			if (f1!="")
			{
				f1=f1.Substring(0,1);
			}
			int luu=0;
			for (int i=0;i<listxet.Count;i++)
			{
				string f2="";
				new giatritoname().toname(listxet[i],ref f2);
				if (f2!="")
				{
					f2=f2.Substring(0,1);
				}
				
				if (f2==f1)
				{
					luu++;
				}
			}
			
			if (luu==3)
			{
				listxet.Sort();
				check1=true;
				tenkt="xamco";
				giatri=listxet[2];
			}	
			
		}
		
		
		if (kq==4)
		{
			
			string f1="";
			new giatritoname().toname(listxet[0],ref f1);
			if (f1!="")
			{
				f1=f1.Substring(0,1);
			}
			int luu=0;
			
			for (int i=0;i<listxet.Count;i++)
			{
				string f2="";
				new giatritoname().toname(listxet[i],ref f2);
				if (f2!="")
				{
					f2=f2.Substring(0,1);
				}
				
				if (f2==f1)
				{
					luu++;
				}
			}
			
			if (luu==4)
			{
				listxet.Sort();
				check1=true;
				tenkt="tuquy";
				giatri=listxet[3];
			}	
			
		}
		

		
		// This runs for any count of three or more, even after a triple or four of a kind has
		// matched. Those sets never pass it, because equal ranks give differences of 0.
		if (kq>=3)
		{
			List<int > nhuck =new List<int>();
			int dem=0;
			bool block2=false;
			block2=false;
			
			
			for (int j=0;j<listxet.Count;j++)
			{
				string r1="";
				new giatritoname().toname(listxet[j],ref r1);
				
				if (r1!="")
				{
					r1=r1.Substring(0,1);
				}
				
				// Cards of rank 2 are left out, so any 2 keeps dem below kq and the set is not a
				// straight.
				if (r1!="2")
				{
					if (r1=="1")
					{							
						r1="10";
						
					}
					if (r1=="j")
					{
						r1="11";
						
					}
					
					if (r1=="q")
					{
						r1="12";
						
					}
					
					if (r1=="k")
					{
						r1="13";
						
					}
					
					if (r1=="a")
					{
						r1="14";						
					}
					
					nhuck.Add(int.Parse(r1));	
					
					block2=true;
				}
			}
			
			if (block2 && nhuck.Count>1)
			{
				nhuck.Sort();
				for (int i=0;i<nhuck.Count-1;i++)
				{
					if (nhuck[i]-nhuck[i+1]==-1)
					{
						dem++;
					}
				}
				
				// The loop counts n-1 steps for n consecutive ranks, and this adds one so a full
				// run equals kq: ranks 5, 6, 7 give 2 + 1 = 3. When dem equals kq, nhuck holds
				// every card, so nhuck.Count-1 is the last index.
				if (nhuck[nhuck.Count-1]-nhuck[nhuck.Count-2]==1)
				{
					dem++;
				}
				
			}
			
			if (kq==dem)
			{
				listxet.Sort();
				tenkt="sanh";
				giatri=listxet[nhuck.Count-1];
				check1=true;
			}
		}
		
		if (kq==6)
		{
			print ("xet3thong");
			string s1="";
			string s2="";
			bool block1=false;
			List<string> s3=new List<string>();
			List<int> s4=new List<int>();
			for (int i=0;i<listxet.Count;i++)
			{	
				string s7="";
				new laykytudaulistlabai().laykytudau(listxet,i,ref s7);
				if (s7=="1")
				{							
					s7="10";					
				}
				if (s7=="j")
				{
					s7="11";					
				}
				
				if (s7=="q")
				{
					s7="12";					
				}
				
				if (s7=="k")
				{
					s7="13";					
				}
				
				if (s7=="a")
				{
					s7="14";					
				}
				s3.Add(s7);		
				
			}
			
			
			
			int dem1=0;
			for (int i=0;i<s3.Count;i++)
			{
				
				for (int j=i+1;j<s3.Count;j++)
				{
					if (s3[i]==s3[j])
					{
						
						dem1++;
						s4.Add(int.Parse(s3[i]));
						// break counts each card once against a later card of equal rank: 5, 5, 6,
						// 6, 7, 7 gives three matches and s4 = 5, 6, 7.
						break;
					}
				}
			}
			
			
			if (dem1==3)
			{
				s4.Sort();
				int v1=s4[0];
				int v2=s4[1];
				int v3=s4[2];
				
				// Twos read as 2, below every other rank, and never stand in a run of pairs.
				if (v1!=2 && v2-v1==1&& v3-v2==1)
				{
					block1=true;
				}
			}
			
			if (block1)
			{
				check1=true;
				
				
				listxet.Sort();
				tenkt="3doithong";
				giatri=listxet[5];
				print (giatri);
			}
		}
		
		if (kq==8)
		{
			print ("xet4thong");
			bool block1=false;
		
			List<string> s3=new List<string>();
			List<int> s4=new List<int>();
			for (int i=0;i<listxet.Count;i++)
			{	
				string s7="";
				new laykytudaulistlabai().laykytudau(listxet,i,ref s7);
				if (s7=="1")
				{							
					s7="10";					
				}
				if (s7=="j")
				{
					s7="11";					
				}
				
				if (s7=="q")
				{
					s7="12";					
				}
				
				if (s7=="k")
				{
					s7="13";					
				}
				
				if (s7=="a")
				{
					s7="14";					
				}
				s3.Add(s7);		
				
			}
			
			
			
			int dem1=0;
			for (int i=0;i<s3.Count;i++)
			{
				
				for (int j=i+1;j<s3.Count;j++)
				{
					if (s3[i]==s3[j])
					{
						
						dem1++;
						print (s3[i]);
						s4.Add(int.Parse(s3[i]));
						break;
					}
				}
			}
			
			
			if (dem1==4)
			{
				s4.Sort();
				int v1=s4[0];
				int v2=s4[1];
				int v3=s4[2];
				int v4=s4[3];



				print (v1);
				print (v2);
				print (v3);
				print (v4);
				
				if (v1!=2 && v2-v1==1&& v3-v2==1 && v4-v3==1)
				{
					print ("dddddddd");
					block1=true;
				}
			}
			
			if (block1)
			{
				check1=true;
				
				
				
				listxet.Sort();
				tenkt="4doithong";
				giatri=listxet[7];
				print (giatri);
			}
		}

		
		
		
		return check1;
	}
	
	/// <summary>
	/// Compares only singles with singles and pairs with pairs; other sizes leave xet false. Index
	/// 1 is the higher card of a pair only when both lists were sorted, as kiemtradanhs does.
	/// </summary>
	public void kiemtraan(List<int> listxet,List<int> lisdanh,ref bool xet )
	{
		xet=false;

		int kq=listxet.Count;
		int kq1=lisdanh.Count;
		if (kq==1 && kq1==1 && lisdanh[0]>listxet[0])
		{
			
			xet=true;
		}
		
		if (kq==2 && kq1==2 && lisdanh[1]>listxet[1])
		{
			xet=true;
		}



		
	}
}
