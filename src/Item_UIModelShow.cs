using UnityEngine;

namespace Logic
{
    /// <summary>
    /// Shows one model under this anchor, taken from the model pool by its model id.
    /// </summary>
    public class Item_UIModelShow : MonoBehaviour
    {
        private GameObject objModel;
        private string modelName = string.Empty;
        private Vector3 modelPos;
        private float modelScale;
        private float modelRotY;
        private bool modelActive;

        /// <summary>
        /// Replaces the model shown: it sits at (0, posY, posZ) under the anchor, scaled by scale and
        /// turned rotY degrees about Y. layer is the render layer of the client's model camera, which
        /// the stand-in does not have.
        /// </summary>
        public void ShowModel(int modelId, float posY, float scale, float posZ, int layer, float rotY, bool bActive)
        {
            ClearModel();
            modelPos = new Vector3(0, posY, posZ);
            modelScale = scale;
            modelRotY = rotY;
            modelActive = bActive;
            modelName = UnitySingleton<DataManager>.Instance.GetModelName(modelId);
            UnitySingleton<PoolManager>.Instance.TryGetPoolObject(modelName, AssetType.Model, OnModelLoadEnd);
        }

        private void OnModelLoadEnd(Pool modelPool)
        {
            if (modelPool == null)
                return;
            objModel = modelPool.GetObject() as GameObject;
            objModel.transform.parent = transform;
            objModel.transform.localPosition = modelPos;
            objModel.transform.localScale = Vector3.one * modelScale;
            objModel.transform.localRotation = Quaternion.Euler(new Vector3(0, modelRotY, 0));
            objModel.SetActive(modelActive);
        }

        private void ClearModel()
        {
            if (objModel != null)
            {
                UnitySingleton<PoolManager>.Instance.BackPool(modelName, objModel);
                objModel = null;
            }
        }
    }
}
