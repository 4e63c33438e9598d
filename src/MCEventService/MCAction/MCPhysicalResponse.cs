/*
 * Holds the parameters of a physical-response action (the moved actor's name, a mass calculation
 * type, two masses and two final velocities) and converts them to and from an ACTION_PARAS XML
 * fragment. The constructor names the action, sets its type, passes the instance to the shared
 * action manager and stores the template. SetParas or the float setters fill the fields.
 * generateServicePackage writes them into the template and caches the result, and
 * spliteServicePackage parses the same tags back into the fields. The two string fields have only
 * getters, so they change only through SetParas or parsing.
 */
using System;
using System.Globalization;
using System.Security;
using System.Xml;

using SyleTec.MiveNor.ServiceList;
using MiveNor;
using Common.Net;


namespace SyleTec.MiveNor.MCEventService.MCAction
{
    /// <summary>
    /// 【MCEventAction】 演员对象物理反应行为。
    /// </summary>
    public class MCPhysicalResponse : MCEventServiceAction
    {
        /// <summary>
        /// Starts as the literal text "null", and that text is what gets written if neither
        /// SetParas nor parsing has set a name.
        /// </summary>
        private string m_strMovedActor = "null"; // 当前被移动的物体名称
        private string m_strMassCalcType = "null"; // 当前的计算方法
        // move計算のパラメタ
        private float m_fEventActorMass; // 当前演员对象质量
        private float m_fCollisionActorMass; // 碰撞后的移动演员对象质量
        private float m_fEventActorVelocity; // 当前演员对象的速度
        private float m_fCollisionActorVelocity; // 碰撞后的移动演员的速度
        #region 属性封装
        /** 返回当前被移动的物体名称
         */
        public string MovedActor
        {
            get { return m_strMovedActor; }
        }
        /** 返回当前的计算方法
         */
        public string MassCalcType
        {
            get { return m_strMassCalcType; }
        }

        /** 返回当前演员对象质量
         */
        public float EventActorMass
        {
            get { return m_fEventActorMass; }
            set { m_fEventActorMass = value; }
        }

        /** 返回碰撞后的移动演员对象质量
         */
        public float CollisionActorMass
        {
            get { return m_fCollisionActorMass; }
            set { m_fCollisionActorMass = value; }
        }

        /** 返回当前演员对象的速度
         */
        public float EventActorVelocity
        {
            get { return m_fEventActorVelocity; }
            set { m_fEventActorVelocity = value; }
        }

        /** 返回碰撞后的移动演员的速度
         */
        public float CollisionActorVelocity
        {
            get { return m_fCollisionActorVelocity; }
            set { m_fCollisionActorVelocity = value; }
        }

        /// <summary>
        /// Overwrites all six parameters at once. It is the only public way to set the moved actor
        /// and the calculation type.
        /// </summary>
        public void SetParas(string _strMovedActor, string _strMassCalcType,
            float _fEventActorMass, float _fCollisionActorMass, float _fEventActorVelocity, float _fCollisionActorVelocity)
        {
            m_strMovedActor = _strMovedActor;
            m_strMassCalcType = _strMassCalcType;
            m_fEventActorMass = _fEventActorMass;
            m_fCollisionActorMass = _fCollisionActorMass;
            m_fEventActorVelocity = _fEventActorVelocity;
            m_fCollisionActorVelocity = _fCollisionActorVelocity;
        }
        #endregion

        /**
         * 构造函数。
         */
        public MCPhysicalResponse()
        {
            StrActionName = "PhysicalResponseAction";
            m_enumActionType = enumEventAction.PHYSICAL_RESPONSE;
			// Registration happens on every construction, so each instance created, whatever it is
			// for, is passed to the manager.
			MCEventActionManager.getInstance().addMCEventAction( this );
			
            // generateServicePackage fills placeholders {0} to {5} in this order. Each tag here
            // must match the path that spliteServicePackage reads.
            m_strActionFormat = @"
            <!--Action Paras-->
            <ACTION_PARAS>
              <MOVED_ACTOR>{0}</MOVED_ACTOR>
              <MASS_CALCTYPE>{1}</MASS_CALCTYPE>
              <EVENTACTOR_MASS>{2}</EVENTACTOR_MASS>
              <COLLISIONACTOR_MASS>{3}</COLLISIONACTOR_MASS>
              <EVENTACTOR_FINALVELOCITY>{4}</EVENTACTOR_FINALVELOCITY>
              <COLLISIONACTOR_FINALVELOCITY>{5}</COLLISIONACTOR_FINALVELOCITY>
            </ACTION_PARAS>
            ";
		}
        /**
         * 生成动作业务包的virtual方法。
         */
        public override string generateServicePackage()
        {
            // Floats are formatted with the invariant culture, so every locale writes "1.5" and
            // float.Parse reads it back the same way.
            m_strActionService = string.Format(CultureInfo.InvariantCulture, m_strActionFormat, SecurityElement.Escape(m_strMovedActor), SecurityElement.Escape(m_strMassCalcType),
                m_fEventActorMass, m_fCollisionActorMass, m_fEventActorVelocity, m_fCollisionActorVelocity);
            // The returned string is also kept in m_strActionService, so it reflects the fields as
            // they were at this call, not any later change.
            return m_strActionService;
        }

        /**
         * 分隔动作业务包的virtual方法。
         */
        public override int spliteServicePackage(XmlNode _actionParasNode)
        {
            // The paths are relative, so the node passed in must be the parent that contains
            // ACTION_PARAS, not ACTION_PARAS itself. A missing tag makes SelectSingleNode return
            // null, and the InnerText access then throws.
            string strServicePrefix = "ACTION_PARAS/";
			// InnerText turns the entities produced by SecurityElement.Escape back into the
			// original characters, and TrimEnd then drops trailing whitespace.
			m_strMovedActor = _actionParasNode.SelectSingleNode(strServicePrefix + "MOVED_ACTOR").InnerText.TrimEnd();
			m_strMassCalcType = _actionParasNode.SelectSingleNode(strServicePrefix + "MASS_CALCTYPE").InnerText.TrimEnd();
			// Non-numeric text makes float.Parse throw. The fields parsed before this one keep
			// their new values and the later ones keep their old values.
			m_fEventActorMass = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "EVENTACTOR_MASS").InnerText, CultureInfo.InvariantCulture);
			m_fCollisionActorMass = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "COLLISIONACTOR_MASS").InnerText, CultureInfo.InvariantCulture);
			m_fEventActorVelocity = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "EVENTACTOR_FINALVELOCITY").InnerText, CultureInfo.InvariantCulture);
			m_fCollisionActorVelocity = float.Parse(_actionParasNode.SelectSingleNode(strServicePrefix + "COLLISIONACTOR_FINALVELOCITY").InnerText, CultureInfo.InvariantCulture);
            // Returns 0 whenever it completes; failures surface as exceptions rather than through
            // the return value.
            return 0;
        }
    }
}
