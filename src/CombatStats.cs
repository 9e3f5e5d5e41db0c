/*
 * Scales a damage value by a fixed table keyed on two element types, shows the rounded result as
 * floating combat text and returns the scaled value. The outer branch picks a row by elem and the
 * inner switch picks a column by myelem. Each cell sets both a multiplier and a force level, which
 * CombatTextManager turns into text size and drift speed.
 */
using UnityEngine;

public class CombatStats {
    void Start () {
    }

    void Update () {
    }
     /// <summary>
     /// Multiplier and force always pair the same way: 0.5 gives force 0, 1 gives 1, 1.5 gives 2
     /// and 2.5 gives 3. For example, elem eau with myelem feu turns 10 into 25 with force 3. The
     /// returned value is unrounded, while the text shows it rounded.
     /// </summary>
     public static float Battle(ElementType myelem, ElementType elem, float degat, Transform pos, bool isFromPlayer){

        // Force stays 1 and degat stays unchanged when elem or myelem matches none of the five
        // handled values.
        int force=1;
         // In the neutre row only neutre and air keep full damage; the other three are halved.
         if(elem == ElementType.neutre){
            switch(myelem){
                case ElementType.neutre :
                    degat = degat * 1;
                    force=1;
                    break;
                case ElementType.eau :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                case ElementType.feu :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                case ElementType.air :
                    degat = degat * 1;
                    force=1;
                    break;
                case ElementType.terre :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                default :
                    break;
            }
            
        }else if(elem == ElementType.eau){
            switch(myelem){
                case ElementType.neutre :
                    degat = degat * 1.5f;
                    force=2;
                    break;
                case ElementType.eau :
                    degat = degat * 1;
                    force=1;
                    break;
                case ElementType.feu :
                    degat = degat * 2.5f;
                    force=3;
                    break;
                case ElementType.air :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                case ElementType.terre :
                    degat = degat *1.5f;
                    force=2;
                    break;
                default :
                    break;
            }
        }else if(elem == ElementType.feu){
            switch(myelem){
                case ElementType.neutre :
                    degat = degat * 1.5f;
                    force=2;
                    break;
                case ElementType.eau :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                case ElementType.feu :
                    degat = degat * 1.5f;
                    force=2;
                    break;
                case ElementType.air :
                    degat = degat * 1;
                    force=1;
                    break;
                case ElementType.terre :
                    degat = degat *2.5f;
                    force=3;
                    break;
                default :
                    break;
            }
        }else  if(elem == ElementType.air){
            switch(myelem){
                case ElementType.neutre :
                    degat = degat * 1.5f;
                    force=2;
                    break;
                case ElementType.eau :
                    degat = degat * 1.5f;
                    force=2;
                    break;
                case ElementType.feu :
                    degat = degat * 2.5f;
                    force=3;
                    break;
                case ElementType.air :
                    degat = degat * 1;
                    force=1;
                    break;
                case ElementType.terre :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                default :
                    break;
            }
        }
         else  if(elem == ElementType.terre){
            switch(myelem){
                case ElementType.neutre :
                    degat = degat * 1;
                    force=1;
                    break;
                case ElementType.eau :
                    degat = degat * 2.5f;
                    force=3;
                    break;
                case ElementType.feu :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                case ElementType.air :
                    degat = degat * 1.5f;
                    force=2;
                    break;
                case ElementType.terre :
                    degat = degat * 0.5f;
                    force=0;
                    break;
                default :
                    break;
            }
        }
         // System.Math.Round on this value rounds halves to the nearest even integer, so 12.5
         // shows as "12". The heal argument is false here, and isFromPlayer picks white text over
         // red. Only pos's position is read, so pos must not be null.
         CombatTextManager.Instance.CreatText(pos.transform.position, "" + System.Math.Round(degat), force, false, isFromPlayer);

        return degat;
     }
}
