/*
 * Helpers for creating GameObjects, reparenting, finding objects by name in a hierarchy and
 * deleting placeholder objects. Name lookups come in a depth-first form and a breadth-first form;
 * when a name occurs more than once they may return different objects, the breadth-first one
 * always finding a shallowest match.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class UnityUtil {
    
    
    // GameObject生成
    public static GameObject createGameObject( string name, string componentName ) {
        GameObject obj = new GameObject();
        obj.name =name;
        
        if (componentName != null) {
            // Skipped when componentName is null, giving a bare named object.
            obj.AddComponent( componentName );
        }
        
        return obj;
    }
    
    // GameObject生成
    public static GameObject createGameObject( string name ) {
        return createGameObject(name,null);
    }
    
    // 子供objの、配置位置を保ったまま、親objに追加。
    public static void addChildGameObject( GameObject parentObj, GameObject childObj ) {
        
        // parentの座標系に対する、childObjの座標、回転
        Vector3 pos = childObj.transform.localPosition;
        // Setting parent keeps the world position, so the saved local values are restored
        // afterwards: an unparented child at (1,0,0) placed under an unrotated, unscaled parent at
        // (5,0,0) ends at world (6,0,0). Scale is not restored.
        Quaternion rotation = childObj.transform.localRotation;
        
        // いったん子供にして
        childObj.transform.parent = parentObj.transform;
        
        // 座標、回転をparentObjの座標系に渡す。
        childObj.transform.localPosition = pos;
        childObj.transform.localRotation = rotation;
    }
    
    
    
    // 再帰的にオブジェクトを探索して、名前が一致する最初のオブジェクトを見つける
    public static GameObject findGameObjectByName( GameObject obj, string name ) {

        // 受け取ったオブジェクトが見つかっていればそれを返す。
        if ( obj.name == name ) {
            // obj must not be null; it is checked before any descendant.
            return obj;
        }
        
        // findGameObjectByNameSubを呼び出し、オブジェクトを探索する
        return findGameObjectByNameSub(obj.GetComponent<Transform>(), name);
    }
    
    private static GameObject findGameObjectByNameSub ( Transform parent, string name ) {
        if ( parent == null ) {
            return null;
        }

        // Each child is checked before its own subtree, and a whole subtree is searched before the
        // next sibling, so a deep match under an earlier child wins over a shallow one later.
        foreach( Transform child in parent ) {
            // 名前一致
            if ( child.name == name ) {
                return child.gameObject;
            }
            
            // 子に居るかどうか
            GameObject find = findGameObjectByNameSub( child, name );
            if ( find != null ) {
                return find;
            }
        }
        
        return null;
    }
    
    // 再帰的にオブジェクトを探索して、名前が一致する最初のオブジェクトを指定したコンポーネントで返す。
    public static T findGameObjectByName<T>( GameObject obj, string name ) where T : Component {
        T component = null;
        GameObject find = findGameObjectByName( obj, name );
        // Stays null when no object matches or the match has no T component.
        if( find != null){
            component = find.GetComponent<T>();
        }

        return component;
    }
    
    
    // 再帰的にオブジェクトを探索して、名前が一致する最初のオブジェクトを指定したコンポーネントで返す。
    public static T findGameObjectByName2<T>( GameObject obj, string name ) where T : Component {
        T component = null;
        GameObject find = findGameObjectByName2( obj, name );
        if( find != null){
            component = find.GetComponent<T>();
        }
        return component;
    }
    
    // 再帰的にオブジェクトを探索して、名前が一致する最初のオブジェクトを見つける ver2 
    public static GameObject findGameObjectByName2( GameObject obj, string name ) {
        GameObject ret = null;
        // A null or destroyed obj gives null instead of throwing.
        if ( obj ) {
            // 幅優先探索
            Queue<Transform> que = new Queue<Transform>();
            que.Enqueue( obj.transform );
            
            while( que.Count > 0 ) {
                Transform trans = que.Dequeue();
                // Nodes are checked level by level starting with obj itself, so the first hit is
                // at the smallest depth.
                if ( trans.name == name ) {
                    ret = trans.gameObject;
                    break;
                }
                foreach( Transform child in trans ) {
                    que.Enqueue(child);
                }
            }
            que.Clear();
        }
        return ret;
    }
    
    
    
    
    // オブジェクトを探索して、名前が"_Dummy_"で始まるオブジェクトを削除
    public static void removeDummyGameObject( GameObject obj ) {
        removeDummyGameObjectSub(obj.transform);
        // The root itself is never destroyed, even when its name starts with "_Dummy_".
        if ( obj.name.StartsWith("_Dummy_") ) {
            // nop
        }
    }
    
    private static void removeDummyGameObjectSub ( Transform parent ) {
        if ( parent == null ) {
            return ;
        }

        foreach( Transform child in parent ) {
            // Descendants are handled first; Destroy takes effect later in the frame, so the loop
            // still visits every child while destroying some.
            removeDummyGameObjectSub( child );
            if ( child.name.StartsWith("_Dummy_") ) {
                GameObject.Destroy( child.gameObject );
            }
        }
        
    }

    

}
