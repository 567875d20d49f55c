/*
 * Builds WCF client channels for an interface contract. Each public method checks that T is an
 * interface, wraps the url in an EndpointAddress, and gets a Binding from CreateBinding. It then
 * creates a new ChannelFactory and returns the channel it opens. The methods differ only in where
 * the binding name comes from. CreateService reads it from the Binding app setting and falls back
 * to wshttpbinding. CreateServiceRefBinding takes it from the caller, and CreatePortalService
 * always uses basichttpbinding. The factory is not kept, so every call builds a new factory and
 * channel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Configuration;
using System.ServiceModel.Security;


namespace FenmeNo.BBT.Contract.Factory
{
    /// <summary>
    /// 这个工厂用于创建WCF服务的客户端通道。
    /// </summary>
    public class WCFFactory
    {
        /// <summary>
        /// 创建一个通道（使用配置项 Binding 指定的 binding 创建，未配置时使用 wshttpbinding）
        /// </summary>
        /// <typeparam name="T">要创建的通道</typeparam>
        /// <param name="url">通道地址</param>
        /// <returns>通道</returns>
        public static T CreateService<T>(string url)
        {
            //判断类型是否是接口类型
            if (!typeof(T).IsInterface)
                throw new NotSupportedException("this T only support interface!");
            //创建一个客户端地址
            EndpointAddress EndPoint = new EndpointAddress(url);

            //创建服务
            string binding = "wshttpbinding";
            // An absent or empty Binding setting keeps the wshttpbinding default; any other text
            // is passed on as the binding name.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["Binding"]))
            {
                binding = ConfigurationManager.AppSettings["Binding"];
            }
            // Turns the name into a configured Binding; a name that matches none of
            // CreateBinding's branches yields null.
            Binding bindingInfo = CreateBinding(binding);//由于可配置了binding，所以应创建一个binding。这里将返回一个binding。
            ChannelFactory<T> factory = new ChannelFactory<T>(bindingInfo, EndPoint); //建立一个工厂
            // The returned channel is typed as T, so callers invoke the contract's methods on it
            // directly.
            return factory.CreateChannel();//返回出这个工厂。让它建立通道。
        }


        /// <summary>
        /// 创建一个通道（使用指定binding创建）
        /// </summary>
        /// <typeparam name="T">要创建的通道</typeparam>
        /// <param name="url">通道地址</param>
        /// <param name="binding">指定binding格式</param>
        /// <returns>通道</returns>
        public static T CreateServiceRefBinding<T>(string url, string binding)
        {
            //判断类型是否是接口类型
            if (!typeof(T).IsInterface)
                throw new NotSupportedException("this T only support interface!");
            //创建一个客户端地址
            EndpointAddress EndPoint = new EndpointAddress(url);

            //创建服务
            Binding bindingInfo = CreateBinding(binding);//由于可配置了binding，所以应创建一个binding。这里将返回一个binding。
            ChannelFactory<T> factory = new ChannelFactory<T>(bindingInfo, EndPoint); //建立一个工厂
            // Like CreateService, except that the binding name comes only from the argument, and a
            // null name throws at the first ToLower call in CreateBinding.
            return factory.CreateChannel();//返回出这个工厂。让它建立通道。
        }

        /// <summary>
        /// 创建门户服务通道（固定binding方式）
        /// </summary>
        /// <typeparam name="T">要创建的通道</typeparam>
        /// <param name="url">通道地址</param>
        /// <returns>通道接口</returns>
        public static T CreatePortalService<T>(string url)
        {
            //判断类型是否是接口类型
            if (!typeof(T).IsInterface)
                throw new NotSupportedException("this T only support interface!");
            //创建一个客户端地址
            EndpointAddress EndPoint = new EndpointAddress(url);

            //创建服务
            Binding bindingInfo = CreateBinding("basichttpbinding");//这里将返回一个binding。
            // The binding is fixed to basichttpbinding, so the Binding app setting has no effect
            // on this method.
            ChannelFactory<T> factory = new ChannelFactory<T>(bindingInfo, EndPoint); //建立一个工厂
            return factory.CreateChannel();//返回出这个工厂。让它建立通道。
        }

        /// <summary>
        /// Maps a binding name to a new Binding instance, matching case-insensitively through
        /// ToLower, so "NetTcpBinding" and "nettcpbinding" are equal. Every branch sets
        /// MaxReceivedMessageSize to 65535000 bytes.
        /// </summary>
        private static Binding CreateBinding(string binding)
        {
            Binding bindingInfo = null;
            if (binding.ToLower() == "basichttpbinding")
            {
                BasicHttpBinding bind = new BasicHttpBinding();
                // Raises the largest message this binding accepts to 65535000 bytes; the same
                // value is set in every branch.
                bind.MaxReceivedMessageSize = 65535000;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "netnamedpipebinding")
            {
                NetNamedPipeBinding bind = new NetNamedPipeBinding();
                bind.MaxReceivedMessageSize = 65535000;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "netpeertcpbinding")
            {
                NetPeerTcpBinding bind = new NetPeerTcpBinding();
                bind.MaxReceivedMessageSize = 65535000;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "nettcpbinding")
            {
                NetTcpBinding bind = new NetTcpBinding();
                bind.MaxReceivedMessageSize = 65535000;
                // The TCP binding is set to SecurityMode.None, so it applies neither transport nor
                // message security.
                bind.Security.Mode = SecurityMode.None;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "wsdualhttpbinding")
            {
                WSDualHttpBinding bind = new WSDualHttpBinding();
                bind.MaxReceivedMessageSize = 65535000;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "webhttpbinding")
            {
                WebHttpBinding bind = new WebHttpBinding();
                bind.MaxReceivedMessageSize = 65535000;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "wsfederationhttpbinding")
            {
                WSFederationHttpBinding bind = new WSFederationHttpBinding();
                bind.MaxReceivedMessageSize = 65535000;
                bindingInfo = bind;
            }
            else if (binding.ToLower() == "wshttpbinding")
            {
                // The WSHttpBinding is built with SecurityMode.None; its credential types are set
                // to Windows below, and its string-content reader quota is raised to the same
                // 65535000 as the message size.
                WSHttpBinding bind = new WSHttpBinding(SecurityMode.None);
                bind.MaxReceivedMessageSize = 65535000;

                bind.Security.Message.ClientCredentialType = MessageCredentialType.Windows;
                bind.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                bind.ReaderQuotas.MaxStringContentLength = 65535000;
                bindingInfo = bind;
            }
            // Still null if no branch matched, and that null is what the callers pass to
            // ChannelFactory.
            return bindingInfo;
        }
    }
}
