/*
 * Holds shared static data for a chemistry quiz: a fixed question bank, and two strings that carry
 * the outcome of a play session into the game-over scene. The class runs no logic and only exposes
 * static fields. Any script can read or assign them without an instance, and their values stay in
 * place across scene loads for as long as the process runs. GameOverController reads path and
 * winLose in its Start, so whatever they hold at that moment is what the game-over labels show.
 * The question bank is built when the class is first used, and each question is packed into one
 * '@'-delimited string.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but declares no Unity messages and no instance fields. All of its
/// state is static, so every instance that might exist, and every scene, sees the same values.
/// </summary>
public class EditMe : MonoBehaviour
{
	/// <summary>
	/// Text for the game-over screen's path label. GameOverController.Start copies it unchanged
	/// into path.text. It has no initializer, so it starts as null, and if nothing assigns it
	/// before the game-over scene starts, the label is given null. Because the field is static, a
	/// value set during one scene is still there when the game-over scene loads.
	/// </summary>
	public static string path;
	
	/// <summary>
	/// Outcome text for the game-over screen, copied unchanged into winLoseText.text by
	/// GameOverController.Start. restartGame only loads DemoScene and does not clear this field.
	/// The previous result therefore stays here through a restart until something assigns a new
	/// one, and the same holds for path.
	/// </summary>
	public static string winLose;

	
	/// <summary>
	/// Each element is one question packed into a single string. Split on '@', it gives eight
	/// parts: the question text, four options, the letter a to d of the correct option, an
	/// explanation, and a trailing tag. The letter counts the options in order. In the first entry,
	/// 'd' picks the fourth option, "Conservation of mass". In the fourth entry, 'b' picks "9.26",
	/// which matches 10 − 0.74 in its explanation. Question text made of several pieces, as in the
	/// entry about elements A and B, is joined without '@', so it stays one part. Any '@' inside a
	/// field would shift every later part. The array holds twenty-one entries.
	/// </summary>
	public static string[] QuestionBank = new string[] 
	{
		"A chemical equation is balanced in accordance with the law of ___________?" + 
		"@Constant proportion" +
		"@Multiple proportion" +
		"@Reciprocal proportion" +
		"@Conservation of mass" +
		"@d" +
		"@Balancing of an equation involves keeping same number of atoms on both the sides of a chemical reaction, as a result the law of conservation of mass is observed.@CC011a",
		
		"Law of conservation of mass is valid for ___________." +
		"@Phase changes" +
		"@Combustion" + 
		"@None" +
		"@Both" +
		"@d" +
		"@The law of conservation of mass is applicable for all types of physical and chemical changes"+ "@CC011b",

		"What would be the mass of water formed by reaction of two gram hydrogen with 16 gram oxygen?" +
		"@16 g" +
		"@32 g" + 
		"@18 g" +
		"@20 g" +
		"@c" +
		"@According to the law of conservation of mass, the mass of water formed is equal to mass of hydrogen and oxygen reacted." + "@CC011c",

		"10 gms of Mercuric oxide on heating produces  0.74 gms of oxygen and _______ gms of Mercury." +
		"@10.74" +
		"@9.26" + 
		"@0.26" +
		"@none" +
		"@b" +
		"@According to the law of conservation of mass,Mass of mercuric oxide = Mass of mercury + Mass of Oxygen ∴ Mass of mercury = 10 - 0.74 = 9.26 gms" + "@CC011d",

		"0.7 g of iron combine directly with 0.4 g of sulphur to form FeS. Then, according to law of contant proportion, 2.8 g of Fe will produce how many gms of FeS ?" +
		"@3.6 g" +
		"@4 g" + 
		"@4.4 g" +
		"@3.2 g" +
		"@c" +
		"@The ratio of the weights of Fe and S in the first experiement is  0.7 : 0.4 or 7 : 4. By law of constant composition, the ratio of Fe and S will remain same in the second experiment as well. So, 2.8 g of Fe will combine with 1.6 gms of S. Therefore the mass of FeS formed will be 2.8 + 1.6 = 4.4 gms " + "@CC021a",

		"2 g of CuO were was by H₂ and 1.6 g Cu were obtained. Then, according to law of constant proportion, How many grams of CuO will be required to obtain 2 g of Cu ?" +
		"@2.8 g" +
		"@2.5 g" +
		"@2.4 g" +
		"@3 g" +
		"@b" +
		"@2 gms of CuO contains 1.6 gms Cu. ∴ Mass of O = 2 - 1.6 = 0.4 gms Therefore, the ratio of mass of Cu : mass of O = 1.6 : 0.4 or 4 : 1 Thus, according to law of constant proportion, 2 gms of Cu will combine with 0.5 gms of oxygen ∴ mass of CuO = 2 + 0.5 = 2.5 gms" + "@CC021b",

		"2 g of hydrogen produces 34 g of H₂S. How many grams of hydrogen will produce 51 g of H₂S?" +
		"@2.8 g" +
		"@2.5 g" +
		"@2.4 g" +
		"@3 g" +
		"@d" +
		"@34 gms of H₂S contains 2 gms of H. ∴ Mass of S = 34 - 2 = 32 gms. Therefore, the ratio of mass of H : mass of S = 2 : 32 or 1 : 16. Lets say x gms of H is required to produce 51 gms of H₂S. Thus, x gms of H will combine with 16x gms of S to form 51 gms  H₂S ∴ x = 51 / 17 = 3 gms " + "@CC021c",

		"The percentage of Magnesium present in MgO is 60%. According to law of constant proportion, find the grams of Mg required to produce 10 gms of MgO." +
		"@10 g" +
		"@3 g" +
		"@5 g" +
		"@6 g" +
		"@d" +
		"@% of Mg in MgO = 60%∴ % of O in MgO = 40% ratio of mass of Mg : O = 6 : 4 Thus, by law of constant proportion, 10 gms MgO will form by combination of 6 gms of Mg with 4 gms of O ∴ mass of Mg = 6 gms" + "@CC021d",
		
		"Two oxides of a metal contain 20% and 11.11% of Oxygen, respectively. If the formula of the first be MO, then the formula of the second compound is" +
		"@M₂O" +
		"@M₂O₃" + 
		"@MO₂" +
		"@MO₃" +
		"@a" +
		"@First oxide Second oxide Oxygen = 20 % Oxygen = 11.11 % Metal = 80 % Metal = 88.89 % Formula = MO  Formula = ? In first compound, mass of M : O = 8 : 2 or 4 : 1 In second compound mass of M : O = 88.89 : 11.11 or 8 : 1 According to law of multiple proportion, the ratio of metal atoms to oxygen atom in second compound is double of that in first compound. Hence, formula is M₂O" + "@CC032a",

		"Elements A and B give two different compounds X and Y with the following weight ratios :" +
		"Substance X  Y" + " " +
		"Weight of A (g) 0.180 0.3600 " +
		"Weight of B (g) 0.200 m" + " " +
		"Value of m can be" +
		"@0.2" +
		"@0.4" + 
		"@both" +
		"@none" +
		"@a" +		
		"@XYZ XYZ" + "@CC032b",

		"Law of multiple proportions is illustrated by which one of the following pairs." +
		"@H₂S and SO₂" +
		"@NH₃ and NO₂" + 
		"@Na₂S and N₂O" +
		"@N₂O and NO" +
		"@d" +		
		"@Law of multiple proportions is applicapble on two compounds having same constituent elements. In N₂O and NO constituent elements are nitrogen and oxygen ." + "@CC031c",

		"Nitrogen forms five stable oxides with oxgen of formulae, NO, N₂O, N₂O₃, N₂O₄, N₂O₅. The formation of these oxides explain fully the _______." +
		"@law of definite proportions " +
		"@law of partial pressure " + 
		"@law of multiple proportion " +
		"@law of reciprocal proportions " +
		"@c" +		
		"@Nitrogen and oxygen combine together to form five compounds— In these compounds, the ratios of N and O by mass are as follows : N₂O       28 : 16         or        28 : 16 NO         14 : 16         or        28 : 32 N₂O₃      28 : 48         or        28 : 48 NO₂       14 : 32          or        28 : 64 N₂0₅       28 : 80         or        28 : 80 Thus, the ratio of the masses of oxygen which combine with a fixed mass (say 28 parts) of nitrogen are 16 : 32 : 48 : 64 : 80, i.e., they are in simple whole number ratio of 1 : 2 : 3 : 4 : 5." + "@CC031d",

		"The three elements A, B and C from three compounds AB, AC and BC. AB contains 75% of A, AC contains 57.14% of C while BC contains x % of B. The value of x can be" +
		"@20" +
		"@22.22" + 
		"@both" +
		"@none" +
		"@a" +		
		"@In AB weight of B/weight of A=25/75=1/3 In AC weight of C/weight of A=57.14/42.86=4/3 So In BC weight of B/weight of C=⅓/4/3 If n=1  weight of B/ weight of C=1/4--> %B=20%  n=2  weight of B/ weight of C=2/4--> %B=33% n=3  weight of B/ weight of C=3/4--> %B=42.86% If n=1/2   weight of B/ weight of C=1/8--> %B=11.11%  n=1/3   weight of B/ weight of C=1/12--> %B=7.6%" + "@CC042a",
		
		"1.00 g of oxygen combine with 0.125 g of hydrogen to form H₂O. 1.00 g of hydrogen combine with 16 g of sulphur to form H₂S. Predict the weight of oxygen required to combine with 1.00 g of sulphur to form an oxide." +
		"@1" +
		"@1.5" + 
		"@both" +
		"@none" +
		"@c" +		
		"@(i) Let us consider three elements hydrogen, sulphur and oxygen. Hydrogen combines with oxygen to form H₂O whereas sulphur combines with it to form SO₂. Hydrogen and sulphur can also combine together to form H₂S.  In H₂O, the ratio of masses of H and O is 2 : 16. In SO₂, the ratio of masses of S and 0 is 32 : 32. Therefore, the ratio of masses of H and S which combine with a fixed mass of oxygen (say 32 parts) will be 4 : 32, i.e.,1: 8.  ..............(i)When H and S combine together, they form H₂S in which the ratio of masses of H and S is 2 : 32 16. ..............(ii)The two ratios (i) and (ii) are related to each other as 1/8 : 1/16 or 2 : 1 i.e., they are whole number multiple of each other. " + "@CC042b",

		"Hydrogen combines with chlorine to form HCl. It also combines with sodium to form NaH. If sodium and chlorine also combine with each other, then  the ratio of mass of sodium to mass of chlorine can be" +
		"@23 : 35.5" +
		"@35.5 : 23" + 
		"@1 : 1" +
		"@23 : 1" +
		"@a" +		
		"@XYZ XYZ" + "@CC041c",

		"Aluminium oxide contains 52.90% aluminium and carbon dioxide contains 27.27% carbon. Calculate the percentage of aluminium in aluminium carbide assuming that the law of reciprocal proportions is true." +
		"@0.25" +
		"@30%%" + 
		"@0.6" +
		"@75%%" +
		"@d" +		
		"@XYZ XYZ" + "@CC042d",
		
		"Calculate the volume of oxygen required for the complete combustionof 20 cc of methane. [Hint: CH₄(g) + 2O₂(g) \uF8E7→ CO₂(g) + 2H₂O(g)]" +
		"@40 cc" +
		"@20 cc" + 
		"@60 cc" +
		"@10 cc" +
		"@a" +		
		"@Solution: CH₄ + 2O₂ CO₂ + 2H₂O 1 volume 2 volumes 1 volume 2 volumes 20 cm³ 2 x 20cm3 20 cm³ 40 cm³ Volume of O₂ required for combustion = 40cm³" + "@CC051a",
		
		"In the following reaction: H₂ + Cl₂ 2 HCl the ratio of volumes of H₂, Cl₂, HCl gas is 1:1:2 these figures illustrate the law of ……………….." +
		"@constant proportion" +
		"@multiple proportion" + 
		"@reciprocal proportion " +
		"@Gay Lusac’s law of gaseous volume" +
		"@d" +		
		"@XYZ XYZ" + "@CC051b",
		
		"Decomposition of 6 litres of Ammonia will produce how many litres of nitrogen at same pressure and temperature." +
		"@3" +
		"@1" + 
		"@6" +
		"@2" +
		"@a" +		
		"@The reaction mentioned in the question takes place as follows : N₂(g)   +   3H₂(g) ---> 2NH(g) 2 litres    6 litres  4 litres The volumes of the reacting gases are in the ratio 2 :6, i.e., 1:3. The product ammonia is also a gas and its volume also bears a simple whole number ratio with the volumes of reactants. The ratio of the volumes of all reactants and products in this reaction is thus 1 : 3 : 2 Since, the ratio is a simple whole number ratio, the data are in accordance to the Gay Lussac's law of combining volumes. " + "@CC051c",
		
		"At 1 atm 273K, 2ml of hydrogen react with excess of oxygen to produce ______ ml of water[Hint: combustion of H₂ reaction]" +
		"@1 ml    " +
		"@2 ml    " + 
		"@3 ml    " +
		"@none" +
		"@d" +		
		"@XYZ XYZ" + "@CC052d",
		
		"24 g of carbon reacts with 8 g of hydrogen to make 32g of methane by  law of mars observation. So when 12 g of carbon is mixed with 6 g of N₂ the weight of methane formed is  ______." +
		"@18 g" +
		"@16 g" + 
		"@32 g" +
		"@14g" +
		"@b" +		
		"@XYZ XYZ" + "@CC062a"
		
	};
}
