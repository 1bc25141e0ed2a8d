/*
 * Turns a card value from 1 to 52 back into the cloned object name that dinhgiatri_tienlen
 * numbers, using the same rank and suit order. Callers take the first character of the result as
 * the rank.
 */
using UnityEngine;

public class giatritoname : MonoBehaviour
{
	/// <summary>
	/// name is passed by reference and is written only when gt matches, so for 0, 53 or any other
	/// value it keeps what the caller put in. The callers here reset it before each call.
	/// </summary>
	public void toname (int gt,ref string name)
	{

		// Value 1 is the lowest card, 3bich. Each later value moves one suit along, and after four
		// suits it moves to the next rank.
		if (gt==1)
		{
			name="3bich(Clone)";
		}
		if (gt==2)
		{
			name="3nhep(Clone)";
		}
		if (gt==3)
		{
			name="3ro(Clone)";
		}
		if (gt==4)
		{
			name="3co(Clone)";
		}



		
		//4
		if (gt==5)
		{
			// Values 5 to 8 give rank 4: (gt − 1) / 4 = 1 picks the second rank and (gt − 1) % 4
			// picks the suit.
			name="4bich(Clone)";
		}
		
		if (gt==6)
		{
			name="4nhep(Clone)";
			
		}
		
		if (gt==7)
		{
			name="4ro(Clone)";
		
		}
		
		if (gt==8)
		{
			name="4co(Clone)";
		
		}
		
		
		
		//5
		
		if (gt==9)
		{
			name="5bich(Clone)";
		
		}
		
		if (gt==10)
		{
			name="5nhep(Clone)";
			
		}
		
		if (gt==11)
		{
			name="5ro(Clone)";
			
		}
		
		if (gt==12)
		{
			name="5co(Clone)";
			
		}
		
		
		
		//6
		if (gt==13)
		{
			name="6bich(Clone)";
		
		}
		
		if (gt==14)
		{
			name="6nhep(Clone)";
			
		}
		
		if (gt==15)
		{
			name="6ro(Clone)";
			
		}
		
		if (gt==16)
		{
			name="6co(Clone)";
			
		}
		
		
		
		//7
		
		if (gt==17)
		{
			name="7bich(Clone)";
		
		}
		
		if (gt==18)
		{
			name="7nhep(Clone)";
			
		}
		
		if (gt==19)
		{
			name="7ro(Clone)";
			
		}
		
		if (gt==20)
		{
			name="7co(Clone)";
			
		}
		
		
		
		//8
		if (gt==21)
		{
			name="8bich(Clone)";
		
		}
		
		if (gt==22)
		{
			name="8nhep(Clone)";
			
		}
		
		if (gt==23)
		{
			name="8ro(Clone)";
			
		}
		
		if (gt==24)
		{
			name="8co(Clone)";
			
		}
		
		
		
		//9
		
		if (gt==25)
		{
			name="9bich(Clone)";
		
		}
		
		if (gt==26)
		{
			name="9nhep(Clone)";
			
		}
		
		if (gt==27)
		{
			name="9ro(Clone)";
			
		}
		
		if (gt==28)
		{
			name="9co(Clone)";
			
		}
		
		
		
		//10
		if (gt==29)
		{
			// Values 29 to 32 give tens, whose names start with 1, so the first character alone
			// stands for 10.
			name="10bich(Clone)";
		
		}
		
		if (gt==30)
		{
			name="10nhep(Clone)";
			
		}
		
		if (gt==31)
		{
			name="10ro(Clone)";
			
		}
		
		if (gt==32)
		{
			name="10co(Clone)";
			
		}
		

		
		//jack
		
		if (gt==33)
		{
			name="jbich(Clone)";
		
		}
		
		if (gt==34)
		{
			name="jnhep(Clone)";
			
		}
		
		if (gt==35)
		{
			name="jro(Clone)";
			
		}
		
		if (gt==36)
		{
			name="jco(Clone)";
			
		}
		
		
		
		//qq
		if (gt==37)
		{
			name="qbich(Clone)";
		
		}
		
		if (gt==38)
		{
			name="qnhep(Clone)";
			
		}
		
		if (gt==39)
		{
			name="qro(Clone)";
			
		}
		
		if (gt==40)
		{
			name="qco(Clone)";
			
		}
		
		
		
		//k
		if (gt==41)
		{
			name="kbich(Clone)";
		
		}
		
		if (gt==42)
		{
			name="knhep(Clone)";
			
		}
		
		if (gt==43)
		{
			name="kro(Clone)";
			
		}
		
		if (gt==44)
		{
			name="kco(Clone)";
			
		}
		
		
		
		//AC
		
		
		if (gt==45)
		{
			// Values 45 to 48 give ac names, whose first character a the rank checks map to 14.
			name="acbich(Clone)";
		
		}
		
		if (gt==46)
		{
			name="acnhep(Clone)";
			
		}
		
		if (gt==47)
		{
			name="acro(Clone)";
			
		}
		
		if (gt==48)
		{
			name="acco(Clone)";
			
		}
		
		
		
		//2
		if (gt==49)
		{
			// Values 49 to 52 give twos, the highest values, which the straight and pair-run
			// checks leave out by their first character 2.
			name="2bich(Clone)";
		
		}
		
		if (gt==50)
		{
			name="2nhep(Clone)";
			
		}
		
		if (gt==51)
		{
			name="2ro(Clone)";
			
		}
		
		if (gt==52)
		{
			// The branches are separate ifs, but the values are distinct, so at most one
			// assignment runs per call.
			name="2co(Clone)";
			
		}

	}
}
