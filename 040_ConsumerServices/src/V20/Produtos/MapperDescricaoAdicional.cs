namespace Consumer.Services.V20.Produtos
{
}
